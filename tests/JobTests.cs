using System;
using System.IO;
using System.Windows.Forms;
using SpeedBackup;
using Xunit;

namespace SpeedBackup.Tests
{
	public class JobTests
	{
		// 임시 폴더를 만들고 이름=내용 쌍으로 파일을 씀
		static string MakeFolder(params string[] files)
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			for(int i=0;i<files.Length;i+=2)
				File.WriteAllText(Path.Combine(dir, files[i]), files[i+1]);
			return dir;
		}

		[Fact]
		public void CheckingOneSideUnchecksTheOther()
		{
			string ori = MakeFolder("a.txt", "1", "b.txt", "1");
			string tar = MakeFolder("a.txt", "22", "b.txt", "22");
			Form1 form1 = new Form1();
			form1.fCompareOri = new FileInfo[] { null, new FileInfo(Path.Combine(ori, "a.txt")), new FileInfo(Path.Combine(ori, "b.txt")) };
			form1.fCompareTar = new FileInfo[] { null, new FileInfo(Path.Combine(tar, "a.txt")), new FileInfo(Path.Combine(tar, "b.txt")) };
			form1.dCompareCount = 3;
			CompareForm form = new CompareForm(form1);
			form.Show();
			CheckedListBox left = (CheckedListBox)form.Controls["checkedListBox1"];
			CheckedListBox right = (CheckedListBox)form.Controls["checkedListBox2"];

			left.SetItemChecked(0, true);
			right.SetItemChecked(0, true);
			Assert.False(left.GetItemChecked(0));
			Assert.True(right.GetItemChecked(0));
			left.SetItemChecked(0, true);
			Assert.True(left.GetItemChecked(0));
			Assert.False(right.GetItemChecked(0));
			Assert.False(left.GetItemChecked(1) || right.GetItemChecked(1));
			form.Close();
		}
	}
}
