/*
 * Drives the main content area: it builds the category tab row and the task tab row from the page
 * manager, shows the connected instrument's name, image and error state, and loops an alarm sound
 * for some warning states. The constructor first extracts the packaged alarm WAV and creates the
 * sound player, because the ShowInstrumentState setter plays or stops it. After that it subscribes
 * to connection and page manager events. A CategoryChanged event refills only the task buttons,
 * while TaskChanged rebuilds both rows from the page manager's current category and task. Column
 * widths and the page border are recalculated every time the task buttons are refilled, and the
 * menu column collapses when there are no tasks.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using Common.Logging;
using Solrolin.Framework.WPF.Commands;
using Solrolin.Framework.WPF.ViewModels;
using Obbera.Application.Interfaces;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using ElnoRex;
using ElnoRex.Interfaces;
using Obbera.Modules;
using Obbera.Modules.Instrument;
using Obbera.Modules.Backup;
using Obbera.Modules.Interfaces;

namespace Obbera.Application.MainWindow
{
	public class MainContentViewModel : ViewModel, IMainContentViewModel, IFrameAcceptor
	{
		private readonly IConnectionInformer _connectionInformer;
		private readonly IPageManager _pageManager;
		private readonly IDatabase _database;
		private readonly ResourceManager _rm;
		private string _instrumentStateText = string.Empty;
		/// <summary>
		/// Set by the error-state handler just before it assigns ShowInstrumentState; the setter
		/// reads it to decide whether the alarm should loop.
		/// </summary>
		private bool _playWarningSound = true;
		private SoundPlayer _soundPlayer;
		/// <summary>
		/// Last task passed explicitly to FillTaskButtons. A later refill with ModulIndex.None
		/// keeps highlighting this task.
		/// </summary>
		private ModulIndex _lastActiveTask;
		private ObservableCollection<TabButtonStruct> _categoryButtons;
		private ObservableCollection<TabButtonStruct> _taskButtons;

		private bool _showInstrumentState;
		/// <summary>
		/// Records whether PlayLooping was the last sound call, so the setter can notice a change
		/// in the sound even when visibility stays the same.
		/// </summary>
		private bool _isWarningSoundLooping;
		private string _instrumentInformation;
		private ImageSource _instrumentImage;
		private ImageSource _backImg;
		private GridLength _columnMenuWidth;
		private GridLength _columnFrameWidth;
		private Uri _alarmFile;
		private bool _enableBackButton = true;
		private int _borderPageThickness = 7;
		private double _backButtonOpacity = 1.0;

		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		public MainContentViewModel(IPageManager pageManager, IConnectionInformer connectionInformer, IDatabase database)
		{
			Log.Info(m => m("MainContentViewModel::MainContentViewModel"));

			_pageManager = pageManager;
			_lastActiveTask = ModulIndex.None;
			// The sound player must exist before any ShowInstrumentState change reaches the
			// play/stop step in its setter.
			GetAlarmFile();

			// Removes the global back-navigation gestures so that the frame's built-in back
			// navigation does not react to them.
			NavigationCommands.BrowseBack.InputGestures.Clear();
			_borderPageThickness = 7;

			// The menu column starts at zero width and the frame takes all the space until
			// FillTaskButtons finds tasks.
			ColumnMenuWidth = new GridLength(0.0, GridUnitType.Star);
			ColumnFrameWidth = new GridLength(1.0, GridUnitType.Star);

			// Must be created before UpdateUIForDevice and FillCategoryButtons, both of which read
			// localized text through _rm.
			_rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP", GetType().Assembly);

			_backImg = GetImageSource("MainTaskbarIconBack");
			TaskButtons = new ObservableCollection<TabButtonStruct>();
			CategoryButtons = new ObservableCollection<TabButtonStruct>();

			//Connection event
			_connectionInformer = connectionInformer;
			_database = database;
			_connectionInformer.ConnectionChanged += OnConnectionChanged;
			_connectionInformer.InstrumentErrorStateChanged += OnInstrumentErrorStateChanged;
			// Applies the device already present at construction; later changes arrive through
			// OnConnectionChanged.
			UpdateUIForDevice(_connectionInformer.CurrentDevice);

			FillCategoryButtons(string.Empty);
			_pageManager.CategoryChanged += OnNewCategory;
			_pageManager.TaskChanged += OnTaskChanged;
			// The handlers are attached before this call, so any category or task events it raises
			// refill the rows.
			_pageManager.ShowHomePage();
		}

		#region Pages
		/// <summary>
		/// The command parameter is the button's category text. Text equal to the localized Home
		/// label goes to the home page, any other string selects that category, and parameters that
		/// are not strings are ignored.
		/// </summary>
		private void SelectNewCategory(object category)
		{
			if (category is String)
			{
				string categoryString = (string)category;
				if (categoryString == Localize.GetText(_rm, "Menu.Home.Text"))
				{
					_pageManager.ShowHomePage();
				}
				else
				{
					_pageManager.SetActualCategory((string)category);
				}
			}
		}

		private void OnNewCategory(object sender, EventArgs e)
		{
			// None keeps the previously active task highlighted while the task list changes.
			FillTaskButtons(ModulIndex.None);
		}
		#endregion

		/// <summary>
		/// Rebuilds the category row. A Home button always comes first, with its text always
		/// visible and the tag "Homepage". One button per page manager category follows, each with
		/// its own RelayCommand bound to SelectNewCategory. The button whose text equals
		/// actualCategory is marked selected, so an empty string normally selects none.
		/// </summary>
		private void FillCategoryButtons(string actualCategory)
		{
			Log.Info(m => m("MainContentViewModel::FillCategoryButtons, actual category is " + actualCategory));
			CategoryButtons.Clear();
			Action<object> action = SelectNewCategory;
			RelayCommand categoryCommand = new RelayCommand(action);
			var categoryName = Localize.GetText(_rm, "Menu.Home.Text");
			var ts = new TabButtonStruct(categoryName, categoryCommand, true, null, categoryName == actualCategory, "Homepage", Visibility.Visible);

			CategoryButtons.Add(ts);

			// Both queries are deferred and only run in the foreach below. ShowTabButtonText is
			// therefore read once per category, and each read builds a new Config over the
			// database.
			var categoryCommands =
				from category in _pageManager.Categories
				select new { category, command = new RelayCommand(action) };

			var categories =
				from x in categoryCommands
				select new TabButtonStruct(x.category, x.command, true, null, x.category == actualCategory, x.category, ShowTabButtonText);

			foreach (var tabButtonStruct in categories)
			{
				CategoryButtons.Add(tabButtonStruct);
			}
		}

		/// <summary>
		/// ModulIndex.None means "keep the remembered task"; any other value becomes the remembered
		/// task. Example: selecting task A stores A, and a later category change passes None, so A
		/// stays marked if the new Tasks list still contains it.
		/// </summary>
		private void FillTaskButtons(ModulIndex actualTask)
		{
			Log.Info(m => m("MainContentViewModel::FillTaskButtons"));

			if (actualTask == ModulIndex.None)
			{
				actualTask = _lastActiveTask;
			}
			else
			{
				_lastActiveTask = actualTask;
			}

			TaskButtons.Clear();

			// Each task button runs the task's own ActivationCall. The selected one is found by
			// comparing task.Index with actualTask cast to int.
			var commands =
				from task in _pageManager.Tasks
				select new { task, rc = new RelayCommand(task.ActivationCall) };

			var tasks =
				from x in commands
				select
				new TabButtonStruct(x.task.Name, x.rc, x.task.IsEnabled, x.task.BitMap, x.task.Index == (int)actualTask, x.task.Index, ShowTabButtonText);

			foreach (var tabButtonStruct in tasks)
			{
				TaskButtons.Add(tabButtonStruct);
			}

			// With tasks, the menu column is auto-sized when labels are shown or 0.05 star when
			// only icons are shown, and the frame gets 0.90 star. Without tasks, the menu
			// collapses to 0 and the border is removed.
			if (TaskButtons.Count > 0)
			{
				BorderPageThickness = 7;
				ColumnMenuWidth = ShowTabButtonText == Visibility.Visible ? GridLength.Auto : new GridLength(0.05, GridUnitType.Star);
				ColumnFrameWidth = new GridLength(0.90, GridUnitType.Star);
			}
			else
			{
				BorderPageThickness = 0;
				ColumnMenuWidth = new GridLength(0.0, GridUnitType.Star);
				ColumnFrameWidth = new GridLength(1.0, GridUnitType.Star);
			}
		}

		#region Binding Properties
		public ObservableCollection<TabButtonStruct> CategoryButtons
		{
			get { return _categoryButtons; }
			private set
			{
				if (_categoryButtons == value) return;
				_categoryButtons = value;
				NotifyPropertyChanged("CategoryButtons");
			}
		}

		public ObservableCollection<TabButtonStruct> TaskButtons
		{
			get { return _taskButtons; }
			set
			{
				if (_taskButtons == value) return;
				_taskButtons = value;
				NotifyPropertyChanged("TaskButtons");
			}
		}

		#endregion

		#region Connect Events

		/// <summary>
		/// After updating name and image, a synthetic OK state clears any warning text and stops
		/// the alarm left over from the previous connection.
		/// </summary>
		private void OnConnectionChanged(object sender, ConnectionChangedEventArgs e)
		{
			IDeviceDescription device = e.DeviceDescription;
			UpdateUIForDevice(device);
			OnInstrumentErrorStateChanged(this, new InstrumentErrorStateChangedEventArgs(InstrumentErrorState.OK));
		}

		/// <summary>
		/// The device is dereferenced immediately, so it must not be null. Both branches hide the
		/// state banner, and error state handling then sets it again.
		/// </summary>
		private void UpdateUIForDevice(IDeviceDescription device)
		{
			Log.Info("MainContentViewModel::UpdateUIForDevice " + device.ConnectionState);
			if (device.ConnectionState == ConnectionState.NotConnected)
			{
				InstrumentInformation = Localize.GetText(_rm, "Label.NotConnected.Text");
				InstrumentImage = GetImageSource("MainTaskBarIconNoMeasuringDevice");
				ShowInstrumentState = false;
			}
			else
			{
				InstrumentInformation = device.DeviceName;
				InstrumentImage = InstrumentUI.GetImage(device.DeviceFamily, device.DeviceType);
				ShowInstrumentState = false;
			}
		}

		/// <summary>
		/// Pressure warning, overrange and refrigerant warning show text and loop the alarm. Vacuum
		/// mode and firmware update show text without sound. _playWarningSound is set before
		/// ShowInstrumentState because the setter reads it. States not listed leave everything as
		/// it was.
		/// </summary>
		private void OnInstrumentErrorStateChanged(object sender, InstrumentErrorStateChangedEventArgs e)
		{
			switch (e.NewInstrumentErrorState)
			{
				case InstrumentErrorState.OK:
					InstrumentStateText = string.Empty;
					_playWarningSound = false;
					ShowInstrumentState = false;
					break;
				case InstrumentErrorState.PressureWarning:
					InstrumentStateText = Localize.GetText(_rm, "Warning.Pressure.Text");
					_playWarningSound = true;
					ShowInstrumentState = true;
					break;
				case InstrumentErrorState.PressureOverrange:
					InstrumentStateText = Localize.GetText(_rm, "Warning.PressureOverrange.Text");
					_playWarningSound = true;
					ShowInstrumentState = true;
					break;
				case InstrumentErrorState.PressureRefrigerantWarning:
					InstrumentStateText = Localize.GetText(_rm, "Warning.RefrigerantWarning.Text");
					_playWarningSound = true;
					ShowInstrumentState = true;
					break;
				case InstrumentErrorState.VacuumMode:
					InstrumentStateText = Localize.GetText(_rm, "Warning.VacuumMode.Text");
					_playWarningSound = false;
					ShowInstrumentState = true;
					break;
				case InstrumentErrorState.FirmwareUpdateNeeded:
					InstrumentStateText = Localize.GetText(_rm, "Warning.FwUpdateNeeded.Text");
					_playWarningSound = false;
					ShowInstrumentState = true;
					break;
			}
		}

		public string InstrumentStateText
		{
			get { return _instrumentStateText; }
			set
			{
				_instrumentStateText = value;
				NotifyPropertyChanged("InstrumentStateText");
			}
		}

		public bool ShowInstrumentState
		{
			get { return _showInstrumentState; }
			set
			{
				// Returns early only if both visibility and the required sound state are
				// unchanged. Example: going from VacuumMode (shown, silent) to PressureWarning
				// (shown, sound) keeps visibility true but changes the loop requirement from false
				// to true, so execution continues and the alarm starts.
				if (value == _showInstrumentState && (value && _playWarningSound) == _isWarningSoundLooping)
				{
					return;
				}

				_showInstrumentState = value;
				NotifyPropertyChanged("ShowInstrumentState");

				// The property change notification is raised even when only the sound state
				// changed.
				_isWarningSoundLooping = _showInstrumentState && _playWarningSound;
				if (_isWarningSoundLooping)
				{
					_soundPlayer.PlayLooping();
				}
				else
				{
					_soundPlayer.Stop();
				}
			}
		}

		public string InstrumentInformation
		{
			get { return _instrumentInformation; }
			set
			{
				if (_instrumentInformation == value)
				{
					return;
				}
				_instrumentInformation = value;
				NotifyPropertyChanged("InstrumentInformation");
			}
		}

		public ImageSource InstrumentImage
		{
			get { return _instrumentImage; }
			set
			{
				_instrumentImage = value;
				NotifyPropertyChanged("InstrumentImage");
			}
		}

		#endregion

		/// <summary>
		/// Rebuilds the categories so the current one is highlighted. A child task passes None, so
		/// its parent task stays highlighted in the task row.
		/// </summary>
		private void OnTaskChanged(object sender, EventArgs e)
		{
			string cat = _pageManager.ActualCategory;
			FillCategoryButtons(cat);

			ModulIndex task = _pageManager.ActualTask;

			FillTaskButtons(_pageManager.ActualTaskIsChild ? ModulIndex.None : task);
		}

		public ImageSource BackImg
		{
			get { return _backImg; }
			set
			{
				_backImg = value;
				NotifyPropertyChanged("BackImg");
			}
		}

		#region BackBtn
		public ICommand BackCmd
		{
			// A new command instance is returned on every read.
			get { return new DelegateCommand(ExecuteBackCommand); }
		}

		public string BackTooltip
		{
			get { return Localize.GetText(this._rm, "Tooltip.Back.Text"); }
		}

		private void ExecuteBackCommand()
		{
			// The page manager decides which task counts as the previous one.
			_pageManager.ActivatePreviousTask();
		}

		public bool EnableBackButton
		{
			get { return _enableBackButton; }
			set
			{
				if (value == _enableBackButton) return;
				_enableBackButton = value;
				NotifyPropertyChanged("EnableBackButton");
			}
		}

		public int BorderPageThickness
		{
			get { return _borderPageThickness; }
			set
			{
				if (value == _borderPageThickness) return;
				_borderPageThickness = value;
				NotifyPropertyChanged("BorderPageThickness");
			}
		}

		public GridLength ColumnMenuWidth
		{
			get { return _columnMenuWidth; }
			set
			{
				if (value == _columnMenuWidth) return;
				_columnMenuWidth = value;
				NotifyPropertyChanged("ColumnMenuWidth");
			}
		}

		public GridLength ColumnFrameWidth
		{
			get { return _columnFrameWidth; }
			set
			{
				if (_columnFrameWidth == value)
				{
					return;
				}

				_columnFrameWidth = value;
				NotifyPropertyChanged("ColumnFrameWidth");
			}
		}

		public double BackButtonOpacity
		{
			get { return _backButtonOpacity; }
			set
			{
				if (_backButtonOpacity == value)
				{
					return;
				}

				_backButtonOpacity = value;
				NotifyPropertyChanged("BackButtonOpacity");
			}
		}
		#endregion

		/// <summary>
		/// Wraps an application-level Drawing resource in a DrawingImage. A missing key gives an
		/// image with no drawing, and a resource of another type makes the cast throw.
		/// </summary>
		private ImageSource GetImageSource(string iconName)
		{
			DrawingImage drawingImage = new DrawingImage();
			drawingImage.Drawing = (Drawing) (System.Windows.Application.Current.TryFindResource(iconName));
			return drawingImage;
		}

		/// <summary>
		/// Read from the database configuration on every access. Visible unless ShowOnlyIcons is
		/// set, and any failure is rethrown as a plain Exception carrying the same message.
		/// </summary>
		public Visibility ShowTabButtonText
		{
			get
			{
				Visibility returnVal = Visibility.Visible;
				try
				{
					Config appConfig = new Config(_database);
					if (appConfig.ShowOnlyIcons)
					{
						returnVal = Visibility.Collapsed;
					}
				}
				catch (Exception subEx)
				{
					throw new Exception(subEx.Message);
				}

				return returnVal;
			}
		}
		
		public Uri AlarmFile
		{
			get { return _alarmFile; }
			set
			{
				_alarmFile = value;
				NotifyPropertyChanged("AlarmFile");
			}
		}

		/// <summary>
		/// Copies the packaged alarm WAV into memory, writes it to the path returned by
		/// TFile.GetTempFileName, exposes that path as AlarmFile and loads the SoundPlayer from it.
		/// The cast requires the resource stream to be an UnmanagedMemoryStream.
		/// </summary>
		private void GetAlarmFile()
		{
			const string urlAlarm = "pack://application:,,,/Obbera.Application.MainWindow.UIP;component/sounds/alarm.wav";
			var uri = new Uri(urlAlarm);
			StreamResourceInfo info = System.Windows.Application.GetResourceStream(uri);
			var stream = (UnmanagedMemoryStream)info.Stream;
			var length = stream.Length;
			var content = new byte[length];

			stream.Read(content, 0, (int)length);
			string fileName = TFile.GetTempFileName("AlarmFile#.wav");

			using (var output = new FileStream(fileName, FileMode.Create))
			{
				output.Write(content, 0, (int)length);
				output.Flush();
				output.Close();
			}

			// The temp file path is wrapped as a relative Uri.
			AlarmFile = new Uri(fileName, UriKind.Relative);
			_soundPlayer = new SoundPlayer(fileName);
			_soundPlayer.Stop();
		}

		/// <summary>
		/// Hands the frame on to the page manager when it implements IFrameAcceptor; otherwise the
		/// frame is ignored.
		/// </summary>
		void IFrameAcceptor.AcceptFrame(System.Windows.Controls.Frame frame)
		{
			var frameAcceptor = _pageManager as IFrameAcceptor;
			if (frameAcceptor != null)
			{
				frameAcceptor.AcceptFrame(frame);
			}
		}
	}
}
