/*
 * Compares two folders and hands the differing files to a second window. When the sync button is
 * clicked, the paths are read from the two text boxes and both folders must exist. Each file at
 * the top level of the source folder is then paired with the file of the same name in the target
 * folder. Only pairs whose size or last write time differ are kept, in the public arrays from slot
 * 1 onward. This form is then passed to CompareForm, which is shown as a modal dialog, and the
 * public LogList stays reachable for messages.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SpeedBackup
{
	public class Form1 : System.Windows.Forms.Form
	{
		// CompareForm 이 읽는 비교 결과: 항목은 1번부터, dCompareCount 는 쌍의 수 + 1
		public FileInfo[] fCompareOri;
		public FileInfo[] fCompareTar;
		public int dCompareCount;
		public string OriPath;
		public string TarPath;
		public System.Windows.Forms.TextBox LogList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox OriPathText;
		private System.Windows.Forms.TextBox TarPathText;
		private System.Windows.Forms.Button SyncButton;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.OriPathText = new System.Windows.Forms.TextBox();
			this.TarPathText = new System.Windows.Forms.TextBox();
			this.SyncButton = new System.Windows.Forms.Button();
			this.LogList = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "원본 경로";
			// 
			// OriPathText
			// 
			this.OriPathText.Location = new System.Drawing.Point(80, 8);
			this.OriPathText.Name = "OriPathText";
			this.OriPathText.Size = new System.Drawing.Size(336, 21);
			this.OriPathText.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(57, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "대상 경로";
			// 
			// TarPathText
			// 
			this.TarPathText.Location = new System.Drawing.Point(80, 35);
			this.TarPathText.Name = "TarPathText";
			this.TarPathText.Size = new System.Drawing.Size(336, 21);
			this.TarPathText.TabIndex = 3;
			// 
			// SyncButton
			// 
			this.SyncButton.Location = new System.Drawing.Point(341, 62);
			this.SyncButton.Name = "SyncButton";
			this.SyncButton.Size = new System.Drawing.Size(75, 23);
			this.SyncButton.TabIndex = 4;
			this.SyncButton.Text = "동기화";
			this.SyncButton.Click += new System.EventHandler(this.SyncButton_Click);
			// 
			// LogList
			// 
			this.LogList.Location = new System.Drawing.Point(8, 92);
			this.LogList.Multiline = true;
			this.LogList.Name = "LogList";
			this.LogList.ReadOnly = true;
			this.LogList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.LogList.Size = new System.Drawing.Size(408, 240);
			this.LogList.TabIndex = 5;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(424, 341);
			this.Controls.Add(this.LogList);
			this.Controls.Add(this.SyncButton);
			this.Controls.Add(this.TarPathText);
			this.Controls.Add(this.OriPathText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "Form1";
			this.Text = "폴더 동기화";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void SyncButton_Click(object sender, System.EventArgs e)
		{
			OriPath = this.OriPathText.Text;
			TarPath = this.TarPathText.Text;
			// The paths are stored before this check, so on failure OriPath and TarPath change
			// while the arrays and dCompareCount keep their earlier values: null and 0 on a fresh
			// form.
			if(!Directory.Exists(OriPath) || !Directory.Exists(TarPath))
			{
				MessageBox.Show("폴더가 존재하지 않습니다.","",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//이름이 같고 크기나 최근 수정시간이 다른 파일만 1번부터 담음
			FileInfo[] files = new DirectoryInfo(OriPath).GetFiles();
			// Slot 0 stays unused, so the arrays hold one more entry than the file count; with 4
			// files of which 2 differ, slots 1 and 2 are filled, slots 3 and 4 stay null and
			// dCompareCount ends at 3.
			fCompareOri = new FileInfo[files.Length+1];
			fCompareTar = new FileInfo[files.Length+1];
			dCompareCount = 1;
			foreach(FileInfo ori in files)
			{
				FileInfo tar = new FileInfo(Path.Combine(TarPath, ori.Name));
				// Source files with no same-named file in the target are skipped, and times must
				// match exactly to count as equal.
				if(tar.Exists && (tar.Length != ori.Length || tar.LastWriteTime != ori.LastWriteTime))
				{
					fCompareOri[dCompareCount] = ori;
					fCompareTar[dCompareCount] = tar;
					dCompareCount++;
				}
			}
			// A count above 1 means at least one differing pair was stored.
			if(dCompareCount > 1)
				new CompareForm(this).ShowDialog();
			else
				this.LogList.Text += "크기나 수정시간이 다른 파일이 없습니다.\r\n";
		}
	}
}
