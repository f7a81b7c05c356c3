/*
 * Starts the local WAV station on a free port, then hands each job to Run, which counts a pass or
 * a failure and closes every form the job left open. The jobs share files in the program folder:
 * addresses.xml, config.dat, Recordings and Tasks. Most jobs delete the files they check before
 * opening a fresh window. Dialogs are answered by timers that WhenOpen sets up before the click
 * that opens them. The scheduled jobs also start MediaRecorder.exe as a separate process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using MediaRecorder;

// Runs FrmMain as the program does, in this folder, and drives it as a user would: its buttons,
// its menus and its own handlers, reached by reflection. Ends with "N passed, N failed".
class Tests
{
	static string Dir = Application.StartupPath;
	static string Address;
	static int passed, failed;

	[STAThread]
	static int Main()
	{
		TcpListener station = StreamStation.Station.Start(0);
		Address = "http://127.0.0.1:" + ((IPEndPoint)station.LocalEndpoint).Port + "/radio.wav";
		Run("start", Start);
		Run("address book", AddressBook);
		Run("address book refusals", AddressBookRefusals);
		Run("configure media player", ConfigurePlayer);
		Run("play source and play file", Play);
		Run("help about", HelpAbout);
		Run("timer record with pause, resume and its own stop", TimerRecord);
		Run("stop keeps the bytes", StopKeepsBytes);
		Run("timer record of 24:00:00 stops", DayLongRecord);
		Run("date/time record", DateTimeRecord);
		Run("recording refusals", RecordingRefusals);
		Run("schedule a task and its scheduled run", Schedule);
		Run("scheduled run refusals", ScheduledRunRefusals);
		Console.WriteLine(passed + " passed, " + failed + " failed");
		// The exit code is 0 only when no job failed.
		return failed == 0 ? 0 : 1;
	}

	static void Run(string name, ThreadStart test)
	{
		try
		{
			test();
			passed++;
			Console.WriteLine("ok   " + name);
		}
		catch (Exception e)
		{
			failed++;
			Console.WriteLine("FAIL " + name + ": " + e);
		}
		// The loop runs backwards because each Close removes the form from OpenForms, and a
		// forward loop would skip the form after it. DoEvents then lets the closing messages run
		// before the next job.
		for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
		{
			Application.OpenForms[i].Close();
		}
		Application.DoEvents();
	}

	// --- the jobs ---

	static void Start()
	{
		// Both files are deleted, so the window must create them itself, and the address book must
		// start empty.
		File.Delete(Path.Combine(Dir, "addresses.xml"));
		File.Delete(Path.Combine(Dir, "config.dat"));
		FrmMain f = Open();
		Check(File.Exists(Path.Combine(Dir, "addresses.xml")) && File.Exists(Path.Combine(Dir, "config.dat")), "files created");
		Equal(0, Book().Count, "entries");
		Equal("File Configure Help", f.Menu.MenuItems[0].Text + " " + f.Menu.MenuItems[1].Text + " " + f.Menu.MenuItems[2].Text, "menus");
		foreach (string button in new string[] { "btnPlayFile", "btnRec", "btnPause", "btnStop" })
		{
			Check(Get<Button>(f, button).Visible && Get<Button>(f, button).Image != null, button);
		}
		Equal("", Status(f), "status");
	}

	static void AddressBook()
	{
		File.Delete(Path.Combine(Dir, "addresses.xml"));
		FrmMain f = Open();
		ComboBox address = Get<ComboBox>(f, "cmbAddress"), description = Get<ComboBox>(f, "cmbAddressDesc");
		// Typing a lone h is expected to turn into the scheme prefix.
		address.Text = "h";
		Equal("http://", address.Text, "h typed");
		Save(f, Address, "Radio One");
		Equal(Address + "|Radio One", Entry(0), "saved");
		string other = "http://127.0.0.1:1/other.wav";
		// Setting Checked does not raise Click, so the click handler is called by hand. In edit
		// mode, Enter replaces the selected entry instead of adding one, so the count stays 1.
		Get<CheckBox>(f, "chkEditAddress").Checked = true;
		Call(f, "chkEditAddress_Click");
		address.Text = other;
		Key(f, "cmbAddress_KeyDown", Keys.Enter);
		description.Text = "Radio Two";
		Key(f, "cmbAddressDesc_KeyDown", Keys.Enter);
		Equal(1, Book().Count, "entries after edit");
		Equal(other + "|Radio Two", Entry(0), "edited");

		f.Close();
		f = Open();
		address = Get<ComboBox>(f, "cmbAddress");
		description = Get<ComboBox>(f, "cmbAddressDesc");
		Equal(other + "|Radio Two", address.Items[0] + "|" + description.Items[0], "read back");
		string third = "http://127.0.0.1:1/third.wav";
		Save(f, third, "Radio Three");
		Save(f, Address, "");
		// The book now holds other, third and Address in that order. Choosing index 0 and
		// committing must select the description at the same index.
		address.SelectedIndex = 0;
		Call(f, "cmbAddress_SelectionChangeCommitted");
		Equal(0, description.SelectedIndex, "description follows address");
		// Delete in the description box clears only the selected entry's description; with nothing
		// selected it changes nothing.
		Key(f, "cmbAddressDesc_KeyDown", Keys.Delete);
		Equal(other + "|", Entry(0), "description deleted");
		description.SelectedIndex = -1;
		Key(f, "cmbAddressDesc_KeyDown", Keys.Delete);
		Equal(other + "|", Entry(0), "delete with no description selected");
		// An empty description that an earlier entry also has: the deleted entry's own goes.
		address.SelectedIndex = 2;
		Call(f, "cmbAddress_SelectionChangeCommitted");
		Key(f, "cmbAddress_KeyDown", Keys.Delete);
		Equal(2, Book().Count, "entries after delete");
		Equal(third + "|Radio Three", Entry(1), "address deleted");
		Equal(2, address.Items.Count, "list after delete");
		Equal(third + "|Radio Three", address.Items[1] + "|" + description.Items[1], "descriptions after delete");
		address.Text = Address;
		description.Text = "x";
		// Escape is expected to empty both boxes.
		Key(f, "cmbAddress_KeyDown", Keys.Escape);
		Equal("|", address.Text + "|" + description.Text, "escape");
		f.Close();
		// After reopening, other's emptied description reads back as an empty item at index 0.
		description = Get<ComboBox>(Open(), "cmbAddressDesc");
		Equal("|Radio Three", description.Items[0] + "|" + description.Items[1], "descriptions read back");
	}

	static void AddressBookRefusals()
	{
		File.Delete(Path.Combine(Dir, "addresses.xml"));
		FrmMain f = Open();
		Save(f, Address, "");
		ComboBox address = Get<ComboBox>(f, "cmbAddress");
		// Each of these must be refused with the same message, and the entry count below shows
		// that none was saved.
		foreach (string bad in new string[] { "ftp://radio.example.com", "http://radioexample", "http://a.b" })
		{
			address.Text = bad;
			Key(f, "cmbAddress_KeyDown", Keys.Enter);
			Equal("Invalid Web address", Status(f), bad);
		}
		address.Text = Address;
		Key(f, "cmbAddress_KeyDown", Keys.Enter);
		Equal("Duplicate Web address", Status(f), "duplicate");
		Equal(1, Book().Count, "entries");
		// Deleting an address that is not in the book reports the writer's not-found text in red.
		address.Text = "http://127.0.0.1:1/unsaved.wav";
		Key(f, "cmbAddress_KeyDown", Keys.Delete);
		Equal("File entry not found", Status(f), "delete of an unsaved address");
		Equal(System.Drawing.Color.Red, Get<Control>(f, "customStatusBar1").ForeColor, "error colour");
	}

	static void ConfigurePlayer()
	{
		File.Delete(Path.Combine(Dir, "config.dat"));
		FrmMain f = Open();
		string player = Player();
		// The dialog is modal, so PerformClick does not return until it closes. The answer is
		// therefore queued first and runs from the timer inside the dialog's message loop.
		WhenOpen("Media Player", delegate(Form d) {
			Check(FrmConfigure.frmConfigureLoaded, "loaded while open");
			// An empty text matches the first text box found, and this dialog has only one.
			Find<TextBox>(d, "").Text = player;
			Click(d, "OK");
		});
		Get<MenuItem>(f, "mnuMediaPlayer").PerformClick();
		Equal(player, Get<string>(f, "mediaPlayer"), "player after OK");
		Equal(player, File.ReadAllLines(Path.Combine(Dir, "config.dat"))[0], "config.dat");
		WhenOpen("Media Player", delegate(Form d) {
			Equal(player, Find<TextBox>(d, "").Text, "current player shown");
			Find<TextBox>(d, "").Text = "/bin/false";
			Click(d, "Cancel");
		});
		Get<MenuItem>(f, "mnuMediaPlayer").PerformClick();
		Equal(player, Get<string>(f, "mediaPlayer"), "player after Cancel");
		Check(!FrmConfigure.frmConfigureLoaded, "closed");
		f.Close();
		Equal(player, Get<string>(Open(), "mediaPlayer"), "player after restart");
	}

	static void Play()
	{
		File.Delete(Path.Combine(Dir, "config.dat"));
		FrmMain f = WithAddress();
		Get<Button>(f, "btnPlaySrc").PerformClick();
		// With no config.dat there is no player, so Play Source refuses.
		Equal("Please configure a default streaming media player", Status(f), "no player");
		// The fresh window that follows reads this new config.dat.
		File.WriteAllText(Path.Combine(Dir, "config.dat"), Player() + "\n");
		f.Close();
		f = WithAddress();
		string played = Path.Combine(Dir, "played.txt");
		File.Delete(played);
		Get<Button>(f, "btnPlaySrc").PerformClick();
		Check(Wait(delegate { return File.Exists(played); }, 10), "player started");
		Equal(Address, File.ReadAllText(played).Trim(), "source played");
		// One name is relative and contains a space, and the other is an absolute path. Each must
		// reach the player as the full path that ChooseFile returned.
		foreach (string file in new string[] { "play me.wav", Path.Combine(Dir, "elsewhere.wav") })
		{
			string path = ChooseFile(f, file);
			File.Delete(played);
			Call(f, "btnPlayFile_Click");
			// The wait also checks for content, because the shell's redirect creates played.txt
			// empty before echo writes to it.
			Check(Wait(delegate { return File.Exists(played) && File.ReadAllText(played).Length > 0; }, 10), "player started for " + file);
			Equal(path, File.ReadAllText(played).Trim(), "file played");
		}
	}

	static void HelpAbout()
	{
		FrmMain f = Open();
		MenuItem about = Get<MenuItem>(f, "mnuHelpAbout");
		about.PerformClick();
		// The box is not modal, so both clicks return at once, and the second one must not open
		// another box.
		about.PerformClick();
		Application.DoEvents();
		Equal(1, Count<FrmHelpAbout>(), "boxes open");
		Check(FrmHelpAbout.helpAboutLoaded, "loaded while open");
		Click(Get<Form>(f, "frmHelpAbout"), "OK");
		Application.DoEvents();
		Equal(0, Count<FrmHelpAbout>(), "boxes after close");
		about.PerformClick();
		Equal(1, Count<FrmHelpAbout>(), "opens again");
	}

	static void TimerRecord()
	{
		FrmMain f = WithAddress();
		string file = StartTimerRecord(f, "timer.wav", "00", "00", "03");
		Check(Wait(delegate { return Length(file) > 0; }, 5), "bytes arrive");
		Get<Button>(f, "btnPause").PerformClick();
		Equal("Recording is paused...", Status(f), "paused");
		Thread recording = Get<Thread>(f, "recording");
		// The thread is read from the window's private field, and Pause must leave it Suspended.
		Check(Wait(delegate { return recording.ThreadState == System.Threading.ThreadState.Suspended; }, 5), "thread suspended");
		long paused = Length(file);
		string count = Get<TextBox>(f, "txtTimer").Text;
		// A never-true condition makes Wait sleep for 1.5 s while still pumping messages, so timer
		// ticks would run if the count were still going.
		Wait(delegate { return false; }, 1.5);
		Equal(paused, Length(file), "file while paused");
		Equal(count, Get<TextBox>(f, "txtTimer").Text, "timer while paused");
		Get<Button>(f, "btnRec").PerformClick();
		Equal("Recording...", Status(f), "resumed");
		Check(Wait(delegate { return Status(f) == "Timer Record is complete"; }, 10), "stops itself: " + Status(f));
		// Paused time is not counted, so the count ends at exactly the three seconds asked for.
		Equal("00:00:03", Get<TextBox>(f, "txtTimer").Text, "timer");
		Check(Length(file) > paused, "recorded after resume");
	}

	static void StopKeepsBytes()
	{
		FrmMain f = WithAddress();
		string file = StartTimerRecord(f, "stop.wav", "00", "01", "00");
		// More than 8000 bytes means over a second of the station's 8-bit mono audio at 8000
		// samples a second.
		Check(Wait(delegate { return Length(file) > 8000; }, 5), "bytes arrive");
		long before = Length(file);
		Get<Button>(f, "btnStop").PerformClick();
		long kept = Length(file);
		// After Stop the length may be larger than before but not smaller, and over the next
		// second it must not change at all.
		Check(kept >= before, "kept " + kept + " of " + before);
		Wait(delegate { return false; }, 1);
		Equal(kept, Length(file), "no more bytes after Stop");
		Equal("", Status(f), "status");
	}

	static void DayLongRecord()
	{
		FrmMain f = WithAddress();
		StartTimerRecord(f, "day.wav", "24", "00", "00");
		// The form's timer is stopped so that no real tick races the counters set by hand. One
		// tick from 23:59:59 must roll over to 24:00:00 and end the recording.
		Get<System.Windows.Forms.Timer>(f, "timer1").Stop();
		Set(f, "hours", 23);
		Set(f, "minutes", 59);
		Set(f, "seconds", 59);
		Call(f, "timer1_Tick");
		Equal("24:00:00", Get<TextBox>(f, "txtTimer").Text, "count");
		Equal("Timer Record is complete", Status(f), "stopped");
	}

	static void DateTimeRecord()
	{
		FrmMain f = WithAddress();
		string file = ChooseFile(f, "datetime.wav");
		Get<CheckBox>(f, "chkDateTimeRec").Checked = true;
		// The start is two seconds ahead and the end five seconds ahead, so about three seconds
		// get recorded.
		Get<DateTimePicker>(f, "startRecordDateTime").Value = DateTime.Now.AddSeconds(2);
		Get<DateTimePicker>(f, "endRecordDateTime").Value = DateTime.Now.AddSeconds(5);
		Get<Button>(f, "btnRec").PerformClick();
		Equal("Waiting to record...", Status(f), "waiting");
		// The expected value is 0L, not -1, because the file must exist and be empty while
		// waiting.
		Equal(0L, Length(file), "nothing before the start");
		Check(Wait(delegate { return Status(f) == "Recording..."; }, 5), "starts");
		Check(Wait(delegate { return Status(f) == "Date/Time Record is complete"; }, 8), "stops: " + Status(f));
		Check(Length(file) > 8000, "recorded");
	}

	static void RecordingRefusals()
	{
		FrmMain f = WithAddress();
		ChooseFile(f, "refused.wav");
		Button rec = Get<Button>(f, "btnRec");
		// No mode is ticked, so Rec must refuse first.
		Call(f, "btnRec_Click");
		Equal("Select Timer Record or Date/Time Record", Status(f), "no mode");
		Get<CheckBox>(f, "chkTimerRec").Checked = true;
		rec.PerformClick();
		Equal("Increase Timer Record time or reset timer", Status(f), "no duration");
		// A value of 05 in DUDSecs gives a non-zero duration, so the next refusal comes from the
		// address check.
		DomainUpDown secs = Get<DomainUpDown>(f, "DUDSecs");
		secs.Text = "05";
		// Typing over the saved address leaves nothing selected.
		Get<ComboBox>(f, "cmbAddress").SelectedIndex = -1;
		Get<ComboBox>(f, "cmbAddress").Text = "http://127.0.0.1:1/unsaved.wav";
		Call(f, "btnRec_Click");
		Equal("Web address not saved. Press enter to save.", Status(f), "unsaved address");
		Save(f, "http://127.0.0.1:1/closed.wav", "");
		rec.PerformClick();
		Equal("Invalid Web address or Internet connection not available", Status(f), "nothing listening");

		// Leaving the seconds box pads one digit to two and rejects values over 59.
		secs.Text = "7";
		Call(f, "DUDSecs_Leave");
		Equal("07", secs.Text, "padded");
		secs.Text = "75";
		Call(f, "DUDSecs_Leave");
		Equal("Seconds must be between 00 and 59", Status(f), "75 seconds");
		Get<Button>(f, "btnResetStart").PerformClick();
		Equal("00", secs.Text, "duration reset");
		// The count is set both in the field and in the text, and Reset Timer must clear both.
		Set(f, "seconds", 9);
		Get<TextBox>(f, "txtTimer").Text = "00:00:09";
		Get<Button>(f, "btnResetTimer").PerformClick();
		Equal("00:00:00|0", Get<TextBox>(f, "txtTimer").Text + "|" + Get<int>(f, "seconds"), "timer reset");

		Get<CheckBox>(f, "chkDateTimeRec").Checked = true;
		DateTimePicker start = Get<DateTimePicker>(f, "startRecordDateTime"), end = Get<DateTimePicker>(f, "endRecordDateTime");
		// Equal start and end times are refused, because the start must be strictly earlier.
		start.Value = end.Value = DateTime.Now.AddHours(1);
		rec.PerformClick();
		Equal("Start date/time must be less than end date/time", Status(f), "start not before end");
		// The picker's earliest date and half a second after it give a period wholly in the past.
		start.Value = start.MinDate;
		end.Value = start.MinDate.AddMilliseconds(500);
		Wait(delegate { return DateTime.Now > end.Value; }, 2);
		rec.PerformClick();
		Equal("Time period specified is past", Status(f), "past");
		Get<Button>(f, "btnResetDTTime").PerformClick();
		Check(Math.Abs((start.Value - DateTime.Now).TotalSeconds) < 5, "dates reset");
	}

	static void Schedule()
	{
		string tasks = Path.Combine(Dir, "Tasks"), job = Path.Combine(tasks, "show.job");
		// Tasks is deleted so that the count of task files below starts from zero.
		if (Directory.Exists(tasks)) Directory.Delete(tasks, true);
		FrmMain f = WithAddress();
		string file = ChooseFile(f, "show.wav");
		Get<CheckBox>(f, "chkScheduledRec").Checked = true;
		DateTime start = DateTime.Now.AddHours(1);
		Get<DateTimePicker>(f, "startRecordDateTime").Value = start;
		// A duration of 59 min 30 s gives parameters ending in 00:59:30 and a maximum run time one
		// minute longer, 01:00:30. In the same way, the 3 s below gives 00:01:03.
		Duration(f, "00", "59", "30");
		ScheduleAnswered(f, "OK");
		string[] task = File.ReadAllLines(job);
		Equal("ApplicationName=" + Dir + "\\MediaRecorder.exe", task[0], "application");
		Equal("Parameters=" + Address + " \"" + file + "\" 00:59:30", task[1], "parameters");
		Equal("StartTime=" + start.ToString("yyyy-MM-dd HH:mm:ss"), task[2], "start");
		Equal("MaxRunTime=01:00:30", task[3], "maximum run time");
		// The recording file is the same, so the task is again show.job, and saving replaces that
		// file rather than adding one.
		Duration(f, "00", "00", "03");
		ScheduleAnswered(f, "OK");
		Equal(1, Directory.GetFiles(tasks).Length, "tasks after replacing");
		task = File.ReadAllLines(job);
		Equal("MaxRunTime=00:01:03", task[3], "replaced");
		// The job is deleted first, so its absence after Cancel shows that nothing was saved.
		File.Delete(job);
		ScheduleAnswered(f, "Cancel");
		Check(!File.Exists(job), "Cancel saves nothing");
		f.Close();

		// Task Scheduler's run of the saved task.
		string recordings = Path.Combine(Dir, "Recordings");
		foreach (string old in Directory.GetFiles(recordings, "show *.wav")) File.Delete(old);
		// task holds the replaced task, so the run gets the address, the quoted file and 00:00:03.
		Check(RunProgram(task[1].Substring("Parameters=".Length)), "the scheduled run exits by itself");
		string[] made = Directory.GetFiles(recordings, "show *.wav");
		Equal(1, made.Length, "recordings");
		// Substring(5) skips "show ". ParseExact throws, failing the job, if the rest is not a
		// time stamp in that pattern.
		string stamp = Path.GetFileNameWithoutExtension(made[0]).Substring(5);
		DateTime.ParseExact(stamp, "d-MMM-yyyy HH-mm-ss", null);
		Check(Length(made[0]) > 8000, "recorded");
		Check(!File.Exists(file), "file renamed");
	}

	static void ScheduledRunRefusals()
	{
		// This leaves the station's address saved in addresses.xml for the runs below.
		WithAddress().Close();
		string error = Path.Combine(Path.Combine(Dir, "Recordings"), "SchedRecError.txt");
		string file = " \"" + Path.Combine(Dir, "sched.wav") + "\" ";
		// A one-digit hour makes the duration malformed, and the second run has no duration at
		// all.
		string[] runs = { Address + file + "0:00:05", Address + file };
		string[] messages = { "One or more recording parameters are bad", "Wrong number of recording parameters" };
		for (int i = 0; i < runs.Length; i++)
		{
			// The file is deleted first so that a message from an earlier run cannot pass.
			File.Delete(error);
			Check(RunProgram(runs[i]), "exits: " + runs[i]);
			Equal(messages[i], File.ReadAllLines(error)[0], runs[i]);
		}
	}

	// --- helpers ---

	static void Duration(FrmMain f, string hours, string minutes, string seconds)
	{
		Get<DomainUpDown>(f, "DUDHrs").Text = hours;
		Get<DomainUpDown>(f, "DUDMins").Text = minutes;
		Get<DomainUpDown>(f, "DUDSecs").Text = seconds;
	}

	// Rec. File..., Timer Record with the duration given, and Rec; returns the file's full path.
	static string StartTimerRecord(FrmMain f, string file, string hours, string minutes, string seconds)
	{
		string path = ChooseFile(f, file);
		Get<CheckBox>(f, "chkTimerRec").Checked = true;
		Duration(f, hours, minutes, seconds);
		Get<Button>(f, "btnRec").PerformClick();
		Equal("Recording...", Status(f), "recording");
		return path;
	}

	// Schedule..., with the confirm box answered and the saved task reviewed.
	static void ScheduleAnswered(FrmMain f, string answer)
	{
		// The review box is watched for from inside the confirm handler, because clicking OK opens
		// it modally from within that click.
		WhenOpen("MediaRecorder Scheduler", delegate(Form d) {
			WhenOpen("show", delegate(Form review) { Click(review, "OK"); });
			Click(d, answer);
		});
		Get<Button>(f, "btnSchedule").PerformClick();
	}

	// MediaRecorder.exe started as Task Scheduler starts it; true when it exits by itself.
	static bool RunProgram(string arguments)
	{
		// The program runs under mono from the program folder. If it has not exited after 30
		// seconds, it is killed and the call returns false.
		ProcessStartInfo start = new ProcessStartInfo("mono", "MediaRecorder.exe " + arguments);
		start.WorkingDirectory = Dir;
		start.UseShellExecute = false;
		Process run = Process.Start(start);
		if (run.WaitForExit(30000)) return true;
		run.Kill();
		return false;
	}

	static long Length(string file)
	{
		// A missing file returns -1, which tells it apart from an empty one.
		return File.Exists(file) ? new FileInfo(file).Length : -1;
	}

	static void Set(object o, string name, object value)
	{
		// Only private instance fields are found. A wrong name makes GetField return null, which
		// causes a NullReferenceException that Run reports as a failure.
		o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	}

	static FrmMain Open(params string[] args)
	{
		// DoEvents after Show lets the messages that showing queued run before the job goes on.
		FrmMain f = new FrmMain(args);
		f.Show();
		Application.DoEvents();
		return f;
	}

	// A main window with the stand-in station's address saved and selected.
	static FrmMain WithAddress()
	{
		File.Delete(Path.Combine(Dir, "addresses.xml"));
		FrmMain f = Open();
		Save(f, Address, "Station");
		return f;
	}

	static void Save(FrmMain f, string address, string description)
	{
		// The description is set before Enter so that the entry is saved with it.
		Get<ComboBox>(f, "cmbAddress").Text = address;
		Get<ComboBox>(f, "cmbAddressDesc").Text = description;
		Key(f, "cmbAddress_KeyDown", Keys.Enter);
	}

	// Rec. File..., answered in the save dialog as a user would; returns the full path kept.
	static string ChooseFile(FrmMain f, string file)
	{
		// Any earlier recording of that name is removed, so the later Length and Exists checks
		// start from nothing.
		File.Delete(Path.Combine(Path.Combine(Dir, "Recordings"), file));
		WhenOpen("Save As", delegate(Form d) {
			foreach (Control c in d.Controls)
			{
				if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
			}
			Click(d, "Save");
		});
		Get<Button>(f, "btnSaveFile").PerformClick();
		// The text box's Tag holds the full path that is returned.
		return Get<TextBox>(f, "txtStreamFile").Tag.ToString();
	}

	// A player that writes down what it was given.
	static string Player()
	{
		string player = Path.Combine(Dir, "player.sh");
		// The script writes its arguments, joined by spaces, into played.txt, so Play can compare
		// them.
		File.WriteAllText(player, "#!/bin/sh\necho \"$@\" > \"" + Path.Combine(Dir, "played.txt") + "\"\n");
		Process.Start("chmod", "+x \"" + player + "\"").WaitForExit();
		return player;
	}

	static XmlNodeList Book()
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(Dir, "addresses.xml"));
		return doc.SelectNodes("//WebAddress");
	}

	static string Entry(int i)
	{
		XmlNode entry = Book()[i];
		return entry["Address"].InnerText + "|" + entry["Description"].InnerText;
	}

	static void WhenOpen(string title, Action<Form> act)
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 100;
		// The timer polls every 100 ms on the UI thread, so it also fires inside a modal dialog's
		// message loop. Stopping it before act runs keeps act from running twice while it waits on
		// a dialog of its own.
		timer.Tick += delegate {
			foreach (Form d in Application.OpenForms)
			{
				if (d.Text == title && d.Visible)
				{
					timer.Stop();
					act(d);
					return;
				}
			}
		};
		timer.Start();
	}

	static T Find<T>(Control root, string text) where T : Control
	{
		foreach (Control c in root.Controls)
		{
			// The search is depth first, in Controls order, and an empty text matches any control
			// of type T.
			if (c is T && (text == "" || c.Text == text)) return (T)c;
			T inner = Find<T>(c, text);
			if (inner != null) return inner;
		}
		return null;
	}

	static void Click(Control root, string text)
	{
		Find<Button>(root, text).PerformClick();
	}

	static int Count<T>()
	{
		int n = 0;
		foreach (Form d in Application.OpenForms) if (d is T) n++;
		return n;
	}

	static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	static void Call(object o, string name)
	{
		// Handlers get a null sender and empty arguments, so only handlers that read neither can
		// be called this way.
		o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
	}

	static void Key(FrmMain f, string handler, Keys key)
	{
		typeof(FrmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, new KeyEventArgs(key) });
	}

	static string Status(FrmMain f)
	{
		return Get<Control>(f, "customStatusBar1").Text;
	}

	static bool Wait(Func<bool> done, double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// Messages are pumped every 20 ms until done is true or the deadline passes. The final
		// done() lets a condition met right at the deadline still count.
		while (!done() && DateTime.Now < end)
		{
			Application.DoEvents();
			Thread.Sleep(20);
		}
		return done();
	}

	static void Check(bool ok, string what)
	{
		if (!ok) throw new Exception(what);
	}

	static void Equal(object want, object got, string what)
	{
		// Object.Equals also compares the boxed type, so Equal(0, 0L) fails because an Int32 never
		// equals an Int64.
		if (!Equals(want, got)) throw new Exception(what + ": expected <" + want + "> but got <" + got + ">");
	}
}
