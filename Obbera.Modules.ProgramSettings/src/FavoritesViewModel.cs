/*
 * Drives a home page that shows up to ten favorite module buttons and a preview pane for whichever
 * button the pointer is over. Module metadata comes in through SetModuleMetadata and is keyed by
 * index. ActivateWPF then reads the configured favorite slots from the database config and builds
 * the button list from that dictionary. Mouse enter and leave on a button switch the preview
 * header, help text and image between module data and configured defaults, and trigger the view
 * transition that is created when the view loads.
 */
using Obbera.Base;
using Obbera.Modules.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using Common.Logging;
using Obbera.DB;
using Obbera.Application.Interfaces;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Obbera.DataAccess.Interfaces;
using GalteDor;
using GalteDor.Transitions;
using Application = System.Windows.Application;

namespace Obbera.Modules.ProgramSettings
{
	public class FavoritesViewModel : ObberaPage, IRequiresModulMetadata
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		private readonly ProgramType _programType;

		private IDatabase _database;

		/// <summary>
		/// Module metadata keyed by ModulInfo.Index; SetModuleMetadata fills it, and it is read
		/// when buttons are built and on hover.
		/// </summary>
		private readonly Dictionary<int, ModulInfo> _modulInfoDic = new Dictionary<int, ModulInfo>();
		/// <summary>
		/// Bound list of favorite buttons; it is built on first activation and padded to ten
		/// entries.
		/// </summary>
		private readonly List<FavoriteButtonStruct> _favoriteButtons = new List<FavoriteButtonStruct>(10);

		private string _previewHeader;
		private string _previewHelpText;
		private string _autoUpdateUrl = string.Empty;
		private ImageSource _previewImageBitmap;

		private DeferringTransitionSupport _transition;

		private readonly IApplicationConfig _applicationConfig;

		private ICommand _autoUpdateCmd;

		/// <summary>
		/// Bound item for one favorite button; the back-reference to the page lets hover events
		/// from the view reach the page's preview logic.
		/// </summary>
		public class FavoriteButtonStruct
		{
			private readonly FavoritesViewModel _parent;

			public FavoriteButtonStruct(FavoritesViewModel parent)
			{
				_parent = parent;
			}
			public ICommand Command { get; set; }
			public string Name { get; set; }
			public int ModulIndex { get; set; }
			public ImageSource Image { get; set; }

			public void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
			{
				// The module index comes from the sender's DataContext rather than from this
				// instance, so the handler uses whichever item the element is bound to.
				var item = (FavoriteButtonStruct)((FrameworkElement)sender).DataContext;
				_parent.DoMouseEnter(item.ModulIndex);
			}

			public void OnMouseLeave()
			{
				_parent.DoMouseLeave();
			}
		}

		public FavoritesViewModel(IProgramTypeProvider progProvider, IApplicationConfig applicationConfig)
			: base(ResourceHandler.GetResourceManager())
		{
			Page = new FavoritesView
				{
					DataContext = this
				};

			_programType = progProvider.ProgramType;
			_applicationConfig = applicationConfig;
			CreateCommandProperties();
		}

		private void FillButtonInfoUpToLimit()
		{
			// Appends blank buttons with no name, image or command and ModulIndex 0 until ten
			// exist; for example, three configured favorites get seven blanks.
			while (FavoriteButtons.Count < 10)
			{
				FavoriteButtons.Add(new FavoriteButtonStruct(this));
			}

			OnPropertyChanged("FavoriteButtons");
		}

		public void ViewLoaded(object sender, RoutedEventArgs e)
		{
			// The 500 ms deferring transition is built from the loaded view; until this runs,
			// _transition is null.
			_transition = new DeferringTransitionSupport(sender as ITransitionSupport, sender as IDispatcherProvider, TimeSpan.FromMilliseconds(500));
		}

		public string PreviewHeaderText
		{
			get { return _previewHeader; }
			private set { _previewHeader = string.IsNullOrEmpty(value) ? DefaultPreviewHeaderText : value; }
		}

		public string PreviewHelpText
		{
			get { return _previewHelpText; }
			set
			{
				// Empty input means no module is hovered: the default text is built, which also
				// sets AutoUpdateUrl from the configured link, while module text clears the link,
				// so the link appears only with the default text.
				if(string.IsNullOrEmpty(value))
				{
					_previewHelpText = DefaultPreviewHelpText();
				}
				else
				{
					_previewHelpText = value;
					AutoUpdateUrl = string.Empty;
				}
				OnPropertyChanged("PreviewHelpText");
			}
		}

		public string AutoUpdateUrl
		{
			get { return _autoUpdateUrl; }
			set
			{
				_autoUpdateUrl = value;
				OnPropertyChanged("AutoUpdateUrl");
			}
		}

		public ImageSource PreviewImageBitmap
		{
			get { return _previewImageBitmap; }
			set
			{
				// Null means no module preview: the configured HomeIcon key picks one of the
				// bundled pack images, and any value not listed falls back to the application's
				// preview image; upper-casing makes the keys case-insensitive.
				if (value == null)
				{
				    var cfg = new Obbera.DB.Config(_database);
                    string homeIcon = cfg.HomeIcon;
					switch (homeIcon.ToUpperInvariant())
					{
						case "":
							_previewImageBitmap = _applicationConfig.PreviewImage;
							break;
						case "480":
							_previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewEasyClimate.png", UriKind.RelativeOrAbsolute));
							break;
						case "570":
							_previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/PreviewEasykool.png", UriKind.RelativeOrAbsolute));
							break;
                        case "DOWNLOAD":
                            _previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/download.png", UriKind.RelativeOrAbsolute));
                            break;
                        case "NEWS":
                            _previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/news.png", UriKind.RelativeOrAbsolute));
                            break;
                        case "SECURITY":
                            _previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/security.png", UriKind.RelativeOrAbsolute));
                            break;
                        case "SURVEY":
                            _previewImageBitmap = new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.ProgramSettings;component/images/survey.png", UriKind.RelativeOrAbsolute));
                            break;
                        default:
							_previewImageBitmap = _applicationConfig.PreviewImage;
							break;
					}

				}
				else
				{
					_previewImageBitmap = value;
				}
				
				OnPropertyChanged("PreviewImageBitmap");
			}
		}

		public List<FavoriteButtonStruct> FavoriteButtons
		{
			get { return _favoriteButtons; }
		}

		public string DefaultPreviewHeaderText
		{
			get { return _applicationConfig.ApplicationNameLong; }
		}

		public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
		{
			// The database is kept for the later config reads made by the preview defaults.
			_database = database;
			var cfg = new Config(database);

			InitStartPage.SetDefault(_programType, database, localize.ResourceManager);
			cfg.setValue("FavoritesLanguage", Thread.CurrentThread.CurrentUICulture.LCID.ToString());

			// Buttons are built only while the list is empty, so later activations reuse them and
			// metadata must be supplied before the first activation.
			if (!_favoriteButtons.Any())
			{
				for (int i = 1; i <= 10; ++i)
				{
					// FavoriteIndex1 to FavoriteIndex10 hold module indices; 0 marks an unused
					// slot and is skipped, so used slots are packed to the front in slot order.
					int iIndex = Convert.ToInt32(cfg.getValueMachine("FavoriteIndex" + i, "0"));
					if(iIndex != 0)
					{
						// A configured index with no metadata still takes a place, as a blank
						// button with ModulIndex -1.
						if (!_modulInfoDic.ContainsKey(iIndex))
						{
							FavoriteButtons.Add(new FavoriteButtonStruct(this)
								{
									Image = null,
									Name = string.Empty,
									ModulIndex = -1,
									Command = new RelayCommand(a => OnLinkModul(-1))
								}
							);
						}
						else
						{
							var metaData = _modulInfoDic[iIndex];
                            
							// iIndex is declared inside the loop, so each lambda captures its own
							// slot's value.
							FavoriteButtons.Add(new FavoriteButtonStruct(this)
								{
									Image = metaData.ImgSource,
									Name = metaData.Name,
									ModulIndex = iIndex,
									Command = new RelayCommand(a => OnLinkModul(iIndex))
								}
							);
						}
					}
				}

				FillButtonInfoUpToLimit();
			}

			// Resets the preview to defaults before showing the page; _transition may still be
			// null here, and DoMouseLeave allows for that.
			DoMouseLeave();
			frame.Navigate(Page);
		}

		private void DoMouseEnter(int modulIndex)
		{
			ModulInfo item;
			// Indices without metadata, such as the -1 placeholders and the padded blanks with 0,
			// leave the preview unchanged.
			if (!_modulInfoDic.TryGetValue(modulIndex, out item))
			{
				return;
			}

			PreviewHeaderText = item.PreviewHeader;
			PreviewHelpText = item.PreviewText;
			PreviewImageBitmap = item.PreviewBitmap;

			_transition.TransitionOne(this);
		}

		private void DoMouseLeave()
		{
			PreviewHeaderText = string.Empty;
			PreviewHelpText = string.Empty;
			// Null selects the configured home icon rather than an empty image.
			PreviewImageBitmap = null;

			if (_transition != null)
			{
				_transition.TransitionTwo(this);
			}
		}

		private string DefaultPreviewHelpText()
		{
		    var cfg = new Config(_database);

            AutoUpdateUrl = cfg.HomeLink;
			string previewHelp1 = cfg.HomeText1;
			string previewHelp2 = cfg.HomeText2;
			string previewHelp3 = cfg.HomeText3;

			if (previewHelp1.Length == 0)
			{
				previewHelp1 = _applicationConfig.HomeText1;
			}

			if (previewHelp2.Length == 0)
			{
				previewHelp2 = _applicationConfig.HomeText2;
			}

			if (previewHelp3.Length == 0)
			{
				previewHelp3 = _applicationConfig.HomeText3;
			}

			return previewHelp1 + Environment.NewLine +
				   previewHelp2 + Environment.NewLine + previewHelp3;
		}

		public override string GetCategory()
		{
			return localize["CategoryHome"];
		}

		public override string GetName()
		{
			return localize["NameHome"];
		}

		public override int GetIndex()
		{
			return 1;
		}

		public override bool Deactivate()
		{
			return true;
		}

		public ICommand AutoUpdateUrlCmd
		{
			get { return _autoUpdateCmd; }
			set
			{
				_autoUpdateCmd = value;
				OnPropertyChanged("AutoUpdateUrlCmd");
			}
		}

		private static void UpdateUrl(object parameter)
		{
			Log.Info("UpdateUrl " + (string)parameter);
			// The parameter is passed to Process.Start as a file or URL to open; the returned
			// Process may be null when no new process is started, hence the null-conditional
			// Dispose.
			Process.Start((string)parameter)?.Dispose();
		}

		private void CreateCommandProperties()
		{
			_autoUpdateCmd = new RelayCommand(UpdateUrl);
		}

		public void SetModuleMetadata(IEnumerable<ModulInfo> moduleMetadata)
		{
			// Dictionary.Add throws on a duplicate Index, so each module index must be unique
			// across all calls.
			foreach (var metaData in moduleMetadata)
			{
				_modulInfoDic.Add(metaData.Index, metaData);
			}
		}
	}
}
