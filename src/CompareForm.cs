/*
 * Lets the user resolve pairs of same-named files that differ between an original and a target
 * folder. It reads the arrays fCompareOri and fCompareTar and the count dCompareCount from Form1.
 * The constructor lists each pair side by side, so row i of both lists stands for array entry i+1.
 * Selecting a row shows that file's size, last write time and path, and the ItemCheck handlers
 * clear the other side when a row is checked. The button copies each checked side over the other,
 * logs to Form1's LogList, then closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SpeedBackup
{
	public class CompareForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner form that supplies the comparison arrays, both root paths and the log box; it is
		/// assigned only by the Form1 constructor.
		/// </summary>
		Form1 form1;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.CheckedListBox checkedListBox2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox SyncOriText;
		private System.Windows.Forms.TextBox SyncTarText;
		private System.Windows.Forms.TextBox FileNameOri;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox FileSizeOri;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox FileAccOri;
		private System.Windows.Forms.TextBox FileLocOri;
		private System.Windows.Forms.TextBox FileNameTar;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox FileSizeTar;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox FileAccTar;
		private System.Windows.Forms.TextBox FileLocTar;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CompareForm()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

		}
		public CompareForm(Form1 form)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			form1 = form;
			// Entry 0 of the arrays is skipped, so with dCompareCount 4 the lists get entries 1 to
			// 3 as rows 0 to 2; the other methods add 1 to a row index to reach the array.
			for(int i=1;i<form1.dCompareCount;i++)
			{
				this.checkedListBox1.Items.Add(form1.fCompareOri[i].Name);
				this.checkedListBox2.Items.Add(form1.fCompareTar[i].Name);
			
			}
			
			
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
			this.checkedListBox2 = new System.Windows.Forms.CheckedListBox();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SyncOriText = new System.Windows.Forms.TextBox();
			this.SyncTarText = new System.Windows.Forms.TextBox();
			this.FileNameOri = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.FileSizeOri = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.FileAccOri = new System.Windows.Forms.TextBox();
			this.FileLocOri = new System.Windows.Forms.TextBox();
			this.FileNameTar = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.FileSizeTar = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.FileAccTar = new System.Windows.Forms.TextBox();
			this.FileLocTar = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// checkedListBox1
			// 
			this.checkedListBox1.Location = new System.Drawing.Point(8, 220);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.ScrollAlwaysVisible = true;
			this.checkedListBox1.Size = new System.Drawing.Size(192, 308);
			this.checkedListBox1.TabIndex = 0;
			this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
			this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
		
			this.checkedListBox2.Location = new System.Drawing.Point(216, 220);
			this.checkedListBox2.Name = "checkedListBox2";
			this.checkedListBox2.ScrollAlwaysVisible = true;
			this.checkedListBox2.Size = new System.Drawing.Size(192, 308);
			this.checkedListBox2.TabIndex = 1;
			this.checkedListBox2.SelectedIndexChanged += new System.EventHandler(this.checkedListBox2_SelectedIndexChanged);
			this.checkedListBox2.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox2_ItemCheck);

			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(171, 544);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "확인";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(16, 32);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(392, 32);
			this.textBox1.TabIndex = 3;
			this.textBox1.Text = "아래에 검색된 파일은 파일명은 동일하나, 최근 수정날짜나 용량이 다른 파일입니다." +
				" 아래에 표시된 파일 중 동기화 할 파일을 선택하십시오.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(136, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "동기화 작업을 해 주십시오";
			// 
			// SyncOriText
			// 
			this.SyncOriText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.SyncOriText.Enabled = false;
			this.SyncOriText.ForeColor = System.Drawing.SystemColors.MenuHighlight;
			this.SyncOriText.Location = new System.Drawing.Point(8, 73);
			this.SyncOriText.Name = "SyncOriText";
			this.SyncOriText.Size = new System.Drawing.Size(192, 14);
			this.SyncOriText.TabIndex = 5;
			this.SyncOriText.Text = "원.본.경.로";
			this.SyncOriText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// SyncTarText
			// 
			this.SyncTarText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.SyncTarText.Enabled = false;
			this.SyncTarText.ForeColor = System.Drawing.SystemColors.Highlight;
			this.SyncTarText.Location = new System.Drawing.Point(216, 73);
			this.SyncTarText.Name = "SyncTarText";
			this.SyncTarText.Size = new System.Drawing.Size(192, 14);
			this.SyncTarText.TabIndex = 6;
			this.SyncTarText.Text = "대.상.경.로";
			this.SyncTarText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// FileNameOri
			// 
			this.FileNameOri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileNameOri.Location = new System.Drawing.Point(53, 93);
			this.FileNameOri.Multiline = true;
			this.FileNameOri.Name = "FileNameOri";
			this.FileNameOri.ReadOnly = true;
			this.FileNameOri.Size = new System.Drawing.Size(147, 19);
			this.FileNameOri.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 95);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "이름";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 119);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 10;
			this.label3.Text = "크기";
			// 
			// FileSizeOri
			// 
			this.FileSizeOri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileSizeOri.Location = new System.Drawing.Point(53, 116);
			this.FileSizeOri.Multiline = true;
			this.FileSizeOri.Name = "FileSizeOri";
			this.FileSizeOri.ReadOnly = true;
			this.FileSizeOri.Size = new System.Drawing.Size(147, 19);
			this.FileSizeOri.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 143);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 12);
			this.label5.TabIndex = 13;
			this.label5.Text = "최근 수정시간";
			// 
			// FileAccOri
			// 
			this.FileAccOri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileAccOri.Location = new System.Drawing.Point(100, 139);
			this.FileAccOri.Multiline = true;
			this.FileAccOri.Name = "FileAccOri";
			this.FileAccOri.ReadOnly = true;
			this.FileAccOri.Size = new System.Drawing.Size(100, 19);
			this.FileAccOri.TabIndex = 14;
			// 
			// FileLocOri
			// 
			this.FileLocOri.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileLocOri.Location = new System.Drawing.Point(8, 164);
			this.FileLocOri.Multiline = true;
			this.FileLocOri.Name = "FileLocOri";
			this.FileLocOri.ReadOnly = true;
			this.FileLocOri.Size = new System.Drawing.Size(192, 40);
			this.FileLocOri.TabIndex = 15;
			// 
			// FileNameTar
			// 
			this.FileNameTar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileNameTar.Location = new System.Drawing.Point(261, 93);
			this.FileNameTar.Multiline = true;
			this.FileNameTar.Name = "FileNameTar";
			this.FileNameTar.ReadOnly = true;
			this.FileNameTar.Size = new System.Drawing.Size(147, 19);
			this.FileNameTar.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(216, 95);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 12);
			this.label4.TabIndex = 9;
			this.label4.Text = "이름";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(216, 119);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 12);
			this.label6.TabIndex = 10;
			this.label6.Text = "크기";
			// 
			// FileSizeTar
			// 
			this.FileSizeTar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileSizeTar.Location = new System.Drawing.Point(261, 116);
			this.FileSizeTar.Multiline = true;
			this.FileSizeTar.Name = "FileSizeTar";
			this.FileSizeTar.ReadOnly = true;
			this.FileSizeTar.Size = new System.Drawing.Size(147, 19);
			this.FileSizeTar.TabIndex = 11;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(216, 143);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(81, 12);
			this.label7.TabIndex = 13;
			this.label7.Text = "최근 수정시간";
			// 
			// FileAccTar
			// 
			this.FileAccTar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileAccTar.Location = new System.Drawing.Point(308, 139);
			this.FileAccTar.Multiline = true;
			this.FileAccTar.Name = "FileAccTar";
			this.FileAccTar.ReadOnly = true;
			this.FileAccTar.Size = new System.Drawing.Size(100, 19);
			this.FileAccTar.TabIndex = 14;
			// 
			// FileLocTar
			// 
			this.FileLocTar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.FileLocTar.Location = new System.Drawing.Point(216, 164);
			this.FileLocTar.Multiline = true;
			this.FileLocTar.Name = "FileLocTar";
			this.FileLocTar.ReadOnly = true;
			this.FileLocTar.Size = new System.Drawing.Size(192, 40);
			this.FileLocTar.TabIndex = 15;
			// 
			// CompareForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(424, 577);
			this.Controls.Add(this.FileLocTar);
			this.Controls.Add(this.FileLocOri);
			this.Controls.Add(this.FileAccTar);
			this.Controls.Add(this.FileAccOri);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.FileSizeTar);
			this.Controls.Add(this.FileSizeOri);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.FileNameTar);
			this.Controls.Add(this.FileNameOri);
			this.Controls.Add(this.SyncTarText);
			this.Controls.Add(this.SyncOriText);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkedListBox2);
			this.Controls.Add(this.checkedListBox1);
			this.Name = "CompareForm";
			this.Text = "동기화 대상 선택";
			this.Load += new System.EventHandler(this.CompareForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void CompareForm_Load(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// The first pass asks for confirmation if any row has neither side checked, and answering
		/// No returns with the form and its checks left as they were.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			bool blank=false;
			for(int i=0;i < form1.dCompareCount -1;i++)
			{
				//만약 두개가 모두 선택이 안되어 있으면 경고 창을 띄우고 선택된 것만 하는지 할지 확인하고
				//어떤것도 선택되지 않았으면 경고 메시지를 보여줌
				if(!checkedListBox1.GetItemChecked(i) && !checkedListBox2.GetItemChecked(i))
				{
					blank=true;
					break;
				}

			}
			if(blank)
			{
				DialogResult result = MessageBox.Show("선택하지 않은 항목이 있습니다.\r\n그냥 진행하시겠습니까?","",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if(result == DialogResult.No)
				{
					blank=false;
					return;
				}
			}

			// If both sides of a row are checked, only the left one is applied, because the right
			// side is tested in an else-if.
			for(int i=0;i < form1.dCompareCount -1;i++)
			{	//1번째 UI애 체크 되었으면 원본을 타겟으로
				if(this.checkedListBox1.GetItemChecked(i))
				{
					// Copies the original into the target file's folder under the original's name,
					// overwriting the target because the overwrite flag is true.
					form1.fCompareOri[i+1].CopyTo(form1.fCompareTar[i+1].DirectoryName +"\\"+ form1.fCompareOri[i+1].Name,true);
					form1.LogList.Text += form1.fCompareOri[i+1].FullName + " 을 기준으로 " + form1.TarPath + "\\" + form1.fCompareOri[i+1].Name + "와 동기화\r\n"; 
					form1.LogList.Text +="-----------------------------------------------------------\r\n"; 
				}
					//2번째 UI에 체크되어 있으면 대상을 원본으로
				else if(this.checkedListBox2.GetItemChecked(i))
				{
					// Reverse direction: the target file overwrites the same-named file in the
					// original's folder.
					form1.fCompareTar[i+1].CopyTo(form1.fCompareOri[i+1].DirectoryName +"\\"+ form1.fCompareTar[i+1].Name,true);
					form1.LogList.Text += form1.fCompareTar[i+1].FullName+ " 을 기준으로 " + form1.OriPath + "\\" + form1.fCompareTar[i+1].Name + "와 동기화\r\n"; 
					form1.LogList.Text +="-----------------------------------------------------------\r\n"; 
				}
			}
			// After Close and Dispose the form cannot be shown again; the caller needs a new
			// instance.
			this.checkedListBox1.Dispose();
			this.checkedListBox2.Dispose();
			this.Close(); //끝났으면 자기 자신은 닫음
			this.Dispose();
		}
        private void checkedListBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// Adds the same +1 offset used when the list was filled, so row 0 shows array entry 1.
			int i = this.checkedListBox1.SelectedIndex+1;
			this.FileNameOri.Text = form1.fCompareOri[i].Name;
			this.FileSizeOri.Text = form1.fCompareOri[i].Length.ToString();
			this.FileAccOri.Text = form1.fCompareOri[i].LastWriteTime.ToString();
			this.FileLocOri.Text = form1.fCompareOri[i].FullName;
		}

		private void checkedListBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i = this.checkedListBox2.SelectedIndex+1;
			this.FileNameTar.Text = form1.fCompareTar[i].Name;
			this.FileSizeTar.Text = form1.fCompareTar[i].Length.ToString();
			this.FileAccTar.Text = form1.fCompareTar[i].LastWriteTime.ToString();
			this.FileLocTar.Text = form1.fCompareTar[i].FullName;
		}

		/// <summary>
		/// ItemCheck fires before the clicked item changes, so GetItemCheckState returns prior
		/// states. Example: row 0 is checked on the right and the user checks it on the left; the
		/// left's prior Unchecked differs from Checked, so the right is cleared.
		/// </summary>
		private void checkedListBox1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			//한쪽이 체크되면 다른쪽은 체크가 되지 못한다.
		   
			if(checkedListBox1.GetItemCheckState(e.Index) != checkedListBox2.GetItemCheckState(e.Index))
			{
				checkedListBox2.SetItemChecked(e.Index,false);
			}
		}

		/// <summary>
		/// Mirrors the left handler: checking a row here while it is checked on the left makes the
		/// prior states differ, so the left check is cleared.
		/// </summary>
		private void checkedListBox2_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			//한쪽이 체크되면 다른쪽은 체크가 되지 못한다.
			if(checkedListBox2.GetItemCheckState(e.Index) != checkedListBox1.GetItemCheckState(e.Index))
			{
				checkedListBox1.SetItemChecked(e.Index,false);
			}
		}
	}
}
