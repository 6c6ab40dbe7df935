/*
 * Covers the trial check that runs in Desk.CheckTrial and at start. A fresh database records a
 * coded trial, while a trial past its end, or one whose last use is later than now, ends the
 * module. A licence for another installation or program code leaves the trial on. Record builds a
 * coded trial value from Settings.mCode and the start and last-use times as hexadecimal ticks.
 */
using System;
using System.Linq;
using Xunit;

namespace PelviRel.Tests
{
	public class TrialTests
	{
		static string Record(DateTime start, DateTime last)
		{
			return Helper.Code("Trial|" + Settings.mCode + "|" + start.Ticks.ToString("X") + "|" + last.Ticks.ToString("X"));
		}

		[Fact]
		public void AFreshDatabase_StartsATrialRecordedCoded_ThatRuns()
		{
			Desk.NewDatabase();
			Desk.CheckTrial();
			Assert.True(Settings.mModuleDE);
			Assert.True(Settings.mTrial);
			Assert.Equal(0, Settings.mTrialDays);

			Desk.CheckTrial();
			Assert.True(Settings.mModuleDE);
			Parameter trial = Parameter.mList.Single(p => p.mName == "Code");
			Assert.DoesNotContain("Trial", trial.mValue);
			Assert.StartsWith("Trial|de|", Helper.Decode(trial.mValue));
			Assert.NotEqual("", Parameter.GetValue("Installation"));
		}

		[Fact]
		public void APastTrial_ShowsTheMessageAndClosesTheProgram_AndStaysEnded()
		{
			Desk.NewDatabase();
			Desk.Add("Parameters", "Name,Value", "Installation", "inst-1");
			// Started 46 days ago and last used yesterday, which is past the trial's end.
			int id = Desk.Add("Parameters", "Name,Value", "Code", Record(DateTime.Now.AddDays(-46), DateTime.Now.AddDays(-1)));

			System.Collections.Generic.List<string> told = Desk.Answer(form => form.Close());
			FormMain main = Desk.Start();
			Assert.True(Desk.Pump(() => main.IsDisposed || !main.Visible));
			Assert.Equal(new[] { "Door Expert" }, told);
			Assert.False(Settings.mModuleDE);
			Assert.Null(Module.mConnection);

			// A trial record set back to today does not bring the program back.
			Parameter record = Parameter.mList.Single(p => p.mId == id);
			record.mValue = Record(DateTime.Now, DateTime.Now);
			record.Update();
			Desk.CheckTrial();
			Assert.False(Settings.mModuleDE);
		}

		[Fact]
		public void AClockSetBackBeforeTheLastUse_EndsTheTrial()
		{
			Desk.NewDatabase();
			// A last use one day ahead means the clock now reads earlier than the recorded last
			// use.
			Desk.Add("Parameters", "Name,Value", "Code", Record(DateTime.Now.AddDays(-2), DateTime.Now.AddDays(1)));
			Desk.CheckTrial();
			Assert.False(Settings.mModuleDE);
		}

		[Fact]
		public void ALicenceForAnotherInstallationOrProgram_DoesNotLiftTheTrial()
		{
			Desk.NewDatabase();
			Desk.Add("Parameters", "Name,Value", "Installation", "inst-1");
			Desk.Add("Licences", "Licence", Helper.Code(Settings.mCode + "|inst-2|1"));
			// Licences exist, but none matches both Settings.mCode and this installation, so
			// mMatch stays null and the trial continues.
			Desk.Add("Licences", "Licence", Helper.Code("te|inst-1|1"));
			Desk.CheckTrial();
			Assert.True(Licence.mExist);
			Assert.Null(Licence.mMatch);
			Assert.True(Settings.mTrial);
		}
	}
}
