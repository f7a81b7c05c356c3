// Stand-in for Windows Task Scheduler and the TaskScheduler library that drives it. This machine
// has no Task Scheduler, so each saved task is kept as a text file "<task name>.job" in a Tasks
// folder beside the program, holding its application, parameters, start time and maximum run
// time. It never starts a task. Only what FrmMain calls is here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace TaskScheduler
{
	public class ScheduledTasks : IDisposable
	{
		private string folder = Path.Combine(Application.StartupPath, "Tasks");

		public ScheduledTasks()
		{
			Directory.CreateDirectory(folder);
		}

		// Names keep their ".job" ending, as Task Scheduler gives them.
		public string[] GetTaskNames()
		{
			string[] files = Directory.GetFiles(folder, "*.job");
			for (int i = 0; i < files.Length; i++)
			{
				files[i] = Path.GetFileName(files[i]);
			}
			return files;
		}

		public bool DeleteTask(string name)
		{
			string file = Path.Combine(folder, name.EndsWith(".job") ? name : name + ".job");
			if (!File.Exists(file))
			{
				return false;
			}
			File.Delete(file);
			return true;
		}

		public Task CreateTask(string name)
		{
			string file = Path.Combine(folder, name + ".job");
			if (File.Exists(file))
			{
				throw new ArgumentException("A task named " + name + " already exists");
			}
			return new Task(file);
		}

		public void Dispose()
		{
		}
	}

	public class Task
	{
		private string file;
		public string ApplicationName = "";
		public string Parameters = "";
		public TimeSpan MaxRunTime;
		public List<RunOnceTrigger> Triggers = new List<RunOnceTrigger>();

		internal Task(string file)
		{
			this.file = file;
		}

		// Tasks here run as no account at all; the account is not kept.
		public void SetAccountInformation(string accountName, string password)
		{
		}

		public void Save()
		{
			StreamWriter sw = new StreamWriter(file);
			sw.WriteLine("ApplicationName=" + ApplicationName);
			sw.WriteLine("Parameters=" + Parameters);
			foreach (RunOnceTrigger trigger in Triggers)
			{
				sw.WriteLine("StartTime=" + trigger.StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			sw.WriteLine("MaxRunTime=" + MaxRunTime);
			sw.Close();
		}

		public void DisplayForEdit()
		{
			MessageBox.Show(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file));
		}

		public void Close()
		{
		}
	}

	public class RunOnceTrigger
	{
		public DateTime StartTime;

		public RunOnceTrigger(DateTime startTime)
		{
			StartTime = startTime;
		}
	}
}
