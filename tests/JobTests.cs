/*
 * xUnit tests that drive Form1 and CompareForm only through their public fields and controls,
 * found by name. A click that opens a modal window blocks until that window closes. Because of
 * this, each test arms a UI timer before the click, and the timer acts on the window from inside
 * its message loop. MakeFolder builds throwaway folders with known contents, and WhenOpen does the
 * polling. Answer pre-answers the next other window, and Compare runs the whole open, act and
 * close cycle and reports which CompareForm appeared.
 */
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
			// Arguments alternate name and content, so ("a.txt", "1") writes a.txt containing "1";
			// an odd count throws on the missing content.
			for(int i=0;i<files.Length;i+=2)
				File.WriteAllText(Path.Combine(dir, files[i]), files[i+1]);
			return dir;
		}

		// match 에 맞는 창이 뜨면 한 번 act 를 실행하는 타이머를 켬
		static Timer WhenOpen(Predicate<Form> match, Action<Form> act)
		{
			// This is the Windows Forms timer, which ticks on the UI thread, so it keeps firing
			// while ShowDialog pumps messages.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach(Form f in Application.OpenForms)
					if(match(f))
					{
						// The timer is stopped before act runs, so a slow act or a window act
						// opens cannot set off the same handler again.
						timer.Stop();
						act(f);
						break;
					}
			};
			timer.Start();
			return timer;
		}

		// 다음에 뜨는 메시지 상자에 answer 로 답함
		static void Answer(DialogResult answer)
		{
			// Any open form that is neither of the two application forms is taken for the prompt,
			// and setting its DialogResult closes it with that answer.
			WhenOpen(f => !(f is Form1) && !(f is CompareForm), f => f.DialogResult = answer);
		}

		// 두 폴더를 넣고 "동기화"를 눌러 뜬 CompareForm 에서 act 를 실행함; 창이 뜨지 않았으면 null
		static CompareForm Compare(Form1 form1, string ori, string tar, Action<CompareForm> act)
		{
			CompareForm opened = null;
			form1.Controls["OriPathText"].Text = ori;
			form1.Controls["TarPathText"].Text = tar;
			// The watcher is armed before the click because PerformClick does not return until the
			// dialog closes.
			Timer timer = WhenOpen(f => f is CompareForm, delegate(Form f)
			{
				opened = (CompareForm)f;
				act(opened);
				// act may already have closed the form through its own button, and closing it here
				// ends ShowDialog so the click returns.
				if(!opened.IsDisposed)
					opened.Close();
			});
			form1.Show();
			try
			{
				((Button)form1.Controls["SyncButton"]).PerformClick();
			}
			finally
			{
				// Stopping the timer keeps it from firing later, during another test, when no
				// CompareForm ever opened.
				timer.Stop();
			}
			return opened;
		}

		static CheckedListBox List(Form form, int side)
		{
			// Side 1 is the source list and side 2 the target list.
			return (CheckedListBox)form.Controls["checkedListBox" + side];
		}

		[Fact]
		public void CompareListsOnlySameNameFilesThatDiffer()
		{
			// size.txt differs in length ("1" against "22") and time.txt only in write time,
			// same.txt is identical and only.txt has no partner, so exactly two rows are expected
			// and dCompareCount is 3.
			string ori = MakeFolder("size.txt", "1", "time.txt", "t", "same.txt", "s", "only.txt", "o");
			string tar = MakeFolder("size.txt", "22", "time.txt", "t", "same.txt", "s");
			foreach(string name in new[] { "size.txt", "same.txt" })
			{
				// Times are pinned because files written moments apart could otherwise differ in
				// write time.
				File.SetLastWriteTime(Path.Combine(ori, name), new DateTime(2020, 1, 1));
				File.SetLastWriteTime(Path.Combine(tar, name), new DateTime(2020, 1, 1));
			}
			File.SetLastWriteTime(Path.Combine(tar, "time.txt"), new DateTime(2021, 1, 1));
			Form1 form1 = new Form1();
			string[] left = null, right = null;

			Assert.NotNull(Compare(form1, ori, tar, delegate(CompareForm form)
			{
				left = new string[List(form, 1).Items.Count];
				List(form, 1).Items.CopyTo(left, 0);
				right = new string[List(form, 2).Items.Count];
				List(form, 2).Items.CopyTo(right, 0);
			}));
			Assert.Equal(left, right);
			Array.Sort(left);
			Assert.Equal(new[] { "size.txt", "time.txt" }, left);
			Assert.Equal(3, form1.dCompareCount);
			Assert.Equal(Path.Combine(tar, right[0]), form1.fCompareTar[1].FullName);
			Assert.Equal(ori, form1.OriPath);

			// 없는 폴더는 경고만 하고 아무것도 채우지 않음
			Form1 other = new Form1();
			Answer(DialogResult.OK);
			// A missing target folder gives only a warning, so no CompareForm opens and nothing is
			// filled in.
			Assert.Null(Compare(other, ori, Path.Combine(tar, "none"), delegate(CompareForm form) { }));
			Assert.Null(other.fCompareOri);
			Assert.Equal(0, other.dCompareCount);
		}

		[Fact]
		public void SelectingARowShowsThatSidesFile()
		{
			string ori = MakeFolder("a.txt", "1");
			string tar = MakeFolder("a.txt", "22");
			File.SetLastWriteTime(Path.Combine(tar, "a.txt"), new DateTime(2020, 1, 1));
			FileInfo oriFile = new FileInfo(Path.Combine(ori, "a.txt"));
			FileInfo tarFile = new FileInfo(Path.Combine(tar, "a.txt"));
			string[] shown = null;

			Compare(new Form1(), ori, tar, delegate(CompareForm form)
			{
				List(form, 1).SelectedIndex = 0;
				List(form, 2).SelectedIndex = 0;
				shown = new string[8];
				string[] names = { "FileNameOri", "FileSizeOri", "FileAccOri", "FileLocOri", "FileNameTar", "FileSizeTar", "FileAccTar", "FileLocTar" };
				for(int i=0;i<names.Length;i++)
					shown[i] = form.Controls[names[i]].Text;
			});
			// The size boxes show byte lengths, 1 for "1" and 2 for "22".
			Assert.Equal(new[] { "a.txt", "1", oriFile.LastWriteTime.ToString(), oriFile.FullName,
				"a.txt", "2", tarFile.LastWriteTime.ToString(), tarFile.FullName }, shown);
		}

		[Fact]
		public void UncheckedRowsAskBeforeGoingOn()
		{
			string ori = MakeFolder("a.txt", "1", "b.txt", "1");
			string tar = MakeFolder("a.txt", "22", "b.txt", "22");
			bool keptOpen = false, keptCheck = false;

			Compare(new Form1(), ori, tar, delegate(CompareForm form)
			{
				int a = List(form, 1).Items.IndexOf("a.txt");
				List(form, 1).SetItemChecked(a, true);
				// Answering No must keep the form open with the check intact; the later Yes copies
				// only checked a.txt to the target, and unchecked b.txt stays as it is in both
				// folders.
				Answer(DialogResult.No);
				((Button)form.Controls["button1"]).PerformClick();
				keptOpen = !form.IsDisposed && form.Visible;
				keptCheck = List(form, 1).GetItemChecked(a);
				Answer(DialogResult.Yes);
				((Button)form.Controls["button1"]).PerformClick();
			});
			Assert.True(keptOpen);
			Assert.True(keptCheck);
			Assert.Equal("1", File.ReadAllText(Path.Combine(tar, "a.txt")));
			Assert.Equal("22", File.ReadAllText(Path.Combine(tar, "b.txt")));
			Assert.Equal("1", File.ReadAllText(Path.Combine(ori, "b.txt")));
		}

		[Fact]
		public void SyncCopiesEachCheckedRowTowardItsSideAndLogsIt()
		{
			string ori = MakeFolder("a.txt", "1", "b.txt", "1");
			string tar = MakeFolder("a.txt", "22", "b.txt", "22");
			Form1 form1 = new Form1();
			bool closed = false;

			Compare(form1, ori, tar, delegate(CompareForm form)
			{
				// A check on the left copies source to target and one on the right copies target
				// to source, and each copy adds one log line naming the file that was kept.
				List(form, 1).SetItemChecked(List(form, 1).Items.IndexOf("a.txt"), true);
				List(form, 2).SetItemChecked(List(form, 2).Items.IndexOf("b.txt"), true);
				((Button)form.Controls["button1"]).PerformClick();
				closed = form.IsDisposed;
			});
			Assert.True(closed);
			Assert.Equal("1", File.ReadAllText(Path.Combine(tar, "a.txt")));
			Assert.Equal("22", File.ReadAllText(Path.Combine(ori, "b.txt")));
			Assert.Contains(Path.Combine(ori, "a.txt") + " 을 기준으로 " + tar + "\\a.txt와 동기화\r\n", form1.LogList.Text);
			Assert.Contains(Path.Combine(tar, "b.txt") + " 을 기준으로 " + ori + "\\b.txt와 동기화\r\n", form1.LogList.Text);
		}

		[Fact]
		public void CheckingOneSideUnchecksTheOther()
		{
			string ori = MakeFolder("a.txt", "1", "b.txt", "1");
			string tar = MakeFolder("a.txt", "22", "b.txt", "22");
			bool[] seen = null;

			Compare(new Form1(), ori, tar, delegate(CompareForm form)
			{
				CheckedListBox left = List(form, 1), right = List(form, 2);
				left.SetItemChecked(0, true);
				right.SetItemChecked(0, true);
				bool leftAfterRight = left.GetItemChecked(0), rightAfterRight = right.GetItemChecked(0);
				left.SetItemChecked(0, true);
				// Checking a row on one side clears the same row on the other side, and row 1
				// stays unchecked on both sides.
				seen = new[] { leftAfterRight, rightAfterRight, left.GetItemChecked(0), right.GetItemChecked(0), left.GetItemChecked(1) || right.GetItemChecked(1) };
			});
			Assert.Equal(new[] { false, true, true, false, false }, seen);
		}
	}
}
