/*
 * Backs the main window. The constructor sets the allowed cultures, commands and resources, then
 * requires a database, restores the window bounds and updates first-run and usage records before
 * creating the content view model through the factory. The title follows the page manager's
 * current task name. The view's Loaded command runs startup tasks and shows the home page. Its
 * Closing command asks the page manager to close, disconnects instruments, saves bounds and
 * version, and keeps the window open if the backup dialog was not completed.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using Solrolin.Framework.WPF.Commands;
using Solrolin.Framework.WPF.ViewModels;
using Obbera.Base;
using Obbera.Application.Interfaces;
using Obbera.DataAccess.Interfaces;
using Common.Logging;
using Obbera.DB;
using Obbera.Modules;
using Obbera.Modules.AttachedCommandBehavior;
using Obbera.Modules.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Modules.Interfaces;
using Obbera.Modules.Backup;

using System.Windows.Input;
using System;
using System.Globalization;

namespace Obbera.Application.MainWindow
{
	public class MainWindowViewModel : ViewModel, IMainWindowViewModel
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		private ResourceManager _rm;
		private readonly IDatabase _database;
		string _title;

		readonly IPageManager _pageManager;
		readonly IConnectionInformer _connectionInformer;
		private IApplicationConfig _applicationConfig;
		private readonly StartupTaskRunner _runner;
		private IViewModel _contentViewModel;
		private int _left;
		private int _top;
		private int _width;
		private int _height;

		public MainWindowViewModel(string serviceNameContentViewModel, IPageManager pageManager,
		                           IConnectionInformer connectionInformer, IDatabase database,
		                           IApplicationConfig applicationConfig, StartupTaskRunner runner)
		{
			Log.Info(m => m("MainWindowViewModel::MainWindowViewModel"));

			_applicationConfig = applicationConfig;
			_runner = runner;

			// Cultures are applied before any localized text is looked up.
			Localize.AllowedCultures = applicationConfig.AllowedCultures;

			_pageManager = pageManager;
			_connectionInformer = connectionInformer;

			InitCommands();
			InitializeResourceManager();

			_database = database;
			// Without a database, construction aborts with startup error 1011 before any Config is
			// built.
			if (_database == null)
			{
				throw new StartupException {ErrorNumber = 1011};
			}

			// The initial title is the long application name with no task suffix.
			GetTitle(string.Empty);

			Config appconfig = new Config(_database);
			// Restores the window position and size saved by CloseRequest.
			Rectangle wndBounds = appconfig.MainWindowBounds;
			Left = wndBounds.Left;
			Top = wndBounds.Top;
			Width = wndBounds.Width;
			Height = wndBounds.Height;

			InitializeConfigurationAndLookAndFeel();

			// The title follows every task change.
			_pageManager.TaskChanged += OnNewTask;

			// The content view model is created last, after the configuration defaults are in
			// place.
			ContentViewModel = ViewModelFactory.CreateViewModel<IViewModel>(this, serviceNameContentViewModel);
		}

		#region Binding Properties
		public IViewModel ContentViewModel
		{
			get { return _contentViewModel; }
			private set
			{
				_contentViewModel = value;
				NotifyPropertyChanged("ContentViewModel");
			}
		}
		#endregion

		private void InitializeResourceManager()
		{
			Log.Info(m => m("MainWindowViewModel::InitializeResourceManager"));
			_rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP", GetType().Assembly);
		}

		public void OnNewTask(object sender, EventArgs e)
		{
			GetTitle(_pageManager.ActualTaskName);
		}

		/// <summary>
		/// Example: the task "Report" gives "&lt;ApplicationNameLong&gt; - Report", while an empty
		/// task name gives just the application name. taskTitle must not be null, because its
		/// Length is read.
		/// </summary>
		private void GetTitle(string taskTitle)
		{
			string appendedName = string.Empty;
			if (taskTitle.Length > 0)
			{
				appendedName = " - " + taskTitle;
			}
			Log.Info(m => m("MainWindowViewModel::GetTitle"));
			Title = _applicationConfig.ApplicationNameLong + appendedName;
		}

		private void InitializeConfigurationAndLookAndFeel()
		{
			Log.Info(m => m("MainWindowViewModel::InitializeConfigurationAndLookAndFeel"));

			Config config = new Config(_database);

			config.PersistAlwaysIsoUnits = _applicationConfig.PersistAlwaysIsoUnits;

			// A missing value defaults to "0", which marks the first run; stored text that is not
			// numeric makes Convert throw.
			int usageCount = Convert.ToInt32(config.getValueMachine("UsageCount", "0"));

			// First run only: writes feature defaults and the install date, last call time and
			// installed file version.
			if (usageCount == 0)
			{
				config.IsCustomerManagement = true;
				config.IsTaskManagement = false;
				config.IsObbera300 = false;
				config.IsObbera312 = false;
				config.IsObbera314 = false;
				config.IsObbera330 = false;
				config.IsObbera350 = false;
				config.IsObbera360 = false;
				config.IsIxmevik = true;
				config.IsLogger = false;
				config.IsPDA = false;
				config.IsDemo = true;
				config.IsCustomerIDNumeric = false;
				config.IsSystemIDNumeric = false;
				config.SystemShowProposal = true;
				config.CustomerShowProposal = false;
				// Invariant formatting keeps the stored date text independent of the user's
				// culture.
				string date1 = DateTime.Now.ToString("d", DateTimeFormatInfo.InvariantInfo);
				config.setValueMachine("InstallDate", date1);
				config.setValueMachine("DateLastCall", DateTime.Now.ToString("G", DateTimeFormatInfo.InvariantInfo));
				var version = Process.GetCurrentProcess().MainModule.FileVersionInfo;
				// Builds a dotted four-part file version such as 1.2.3.4.
				string file_version = string.Format("{0}.{1}.{2}.{3}", version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart);
				config.setValueMachine("InstallationVersion", file_version);
			}

			Log.Info(m => m("Has demo instrument " + config.HasDemoInstrument));
			// Counted on every start. Example: a stored "4" is written back as "5" and the
			// defaults are skipped.
			usageCount++;
			config.setValueMachine("UsageCount", Convert.ToString(usageCount));

			LocalizeInfragistics.WpfControls();
		}

		#region Binding Properties
		public string Title
		{
			get { return _title; }
			set
			{
				if (_title == value)
				{
					return;
				}
				_title = value;
				NotifyPropertyChanged("Title");
			}
		}

		public int Left
		{
			get { return _left; }
			set
			{
				if (_left == value)
				{
					return;
				}
				_left = value;
				NotifyPropertyChanged("Left");
			}
		}

		public int Top
		{
			get { return _top; }
			set
			{
				if (_top == value)
				{
					return;
				}
				_top = value;
				NotifyPropertyChanged("Top");
			}
		}

		public int Width
		{
			get { return _width; }
			set
			{
				if (_width == value)
				{
					return;
				}
				_width = value;
				NotifyPropertyChanged("Width");
			}
		}

		public int Height
		{
			get { return _height; }
			set
			{
				if (_height == value)
				{
					return;
				}
				_height = value;
				NotifyPropertyChanged("Height");
			}
		}

		#endregion events
		public IList<string> Events { get; private set; }

		public ICommand DoOnLoaded { get; private set; }

		public ICommand DoOnClosing { get; private set; }

		private void InitCommands()
		{
			Log.Info(m => m("MainWindowViewModel::InitCommands"));

			// Names of the view events that the two commands below are meant for.
			this.Events = new string[] {"Loaded", "Closing"};

			this.DoOnLoaded = new SimpleCommand {ExecuteDelegate = x => this.OnLoaded()};
			this.DoOnClosing = new SimpleCommand {ExecuteDelegate = x => this.CloseRequest()};
		}

		#region Events
		/// <summary>
		/// Startup tasks run before the home page is shown. In a smoke test run, pages are checked,
		/// closing is attempted and the process exits with code 0.
		/// </summary>
		public void OnLoaded()
		{
			Log.Info(m => m("MainWindowViewModel::OnLoaded"));

			_runner.Run();

			_pageManager.ShowHomePage();

		    if (SmokeTest.IsRunning)
		    {
                _pageManager.CheckXaml();
                _pageManager.SmokeTestAllPages();
                Log.Info("Got application running with smoke test, now closing");
                this.CloseRequest();
                Environment.Exit(0);
            }
		}

		/// <summary>
		/// A return of true means the window should stay open; false means closing may go ahead.
		/// </summary>
		public bool CloseRequest()
		{
			Log.Info(m => m("MainWindowViewModel::OnClosing"));

			// If the page manager refuses to close, nothing is disconnected or saved.
			if (!_pageManager.Close())
			{
				return true;
			}

			_connectionInformer.DisconnectAllInstruments();

			if (_database != null) //to prevent crash when database is not initialized
			{
				Config appconfig = new Config(_database);
				appconfig.MainWindowBounds = new Rectangle(this.Left, this.Top, this.Width, this.Height);
				var version = Process.GetCurrentProcess().MainModule.FileVersionInfo;
				string actual_version = string.Format("{0}.{1}.{2}.{3}", version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart);
				appconfig.setValueMachine("ActualVersion", actual_version);
				appconfig.setValueMachine("DateLastCall", System.DateTime.Now.ToString("G", DateTimeFormatInfo.InvariantInfo));
				_database.RemoveOldDeletedID();
			    var checker = new BackupChecker(_database);
				// An unfinished backup dialog keeps the window open on the home page with the
				// database still connected. By then, bounds and version are already saved.
				if (!checker.DialogCompleted())
				{
					_pageManager.ShowHomePage();
					return true;
				}
				_database.disconnect();
			}

			// Reached only when closing goes ahead.
			TFile.DeleteTempFiles();

			return false;
		}
		#endregion
	}
}
