/*
 * Builds the application's page registry and drives switching between pages inside a hosted frame.
 * The constructor wraps each injected page in a PageInfo keyed by its index, subscribes to its
 * state and link events, passes every page that wants module metadata the full ModulInfo list, and
 * collects the categories. Choosing a category rebuilds the task list and may activate its first
 * task. Every switch, whether from a task button, a page link, NavigateTo or history, ends in
 * SetActualTask: it asks the current page to deactivate, looks up the requested page, activates it
 * into the frame and records it in the history. A frame must be supplied through AcceptFrame
 * first, and a database must be present, or no page is activated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Windows.Controls;
using System.Windows.Input;
using Common.Logging;
using Obbera.Application.Interfaces;
using Obbera.Application.MainWindow.Interfaces;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules;
using Obbera.Modules.Interfaces;

namespace Obbera.Application.MainWindow
{
    public class PageManager : IPageManager, IFrameAcceptor, INavigationService
    {
        /// <summary>
        /// Keyed by each page's own GetIndex value; the SortedList keeps ascending index order, and
        /// that order decides the category order, the task order and the smoke-test order.
        /// </summary>
        private readonly SortedList<int, PageInfo> _pageList;
        /// <summary>
        /// Gets one entry per successful activation, so the last entry is the current page;
        /// ActivatePreviousTask trims it when going back.
        /// </summary>
        private readonly List<PageInfo> _pageHistory;
        private readonly List<string> _categories;
        private readonly List<PageTask> _tasks;
        private PageInfo _actualPage;
        private IDatabase _database;
        private Frame _applicationframe;
        /// <summary>
        /// Re-entrancy guard so that a page raising LinkModul or ModulState while it is activated
        /// or deactivated cannot start a second switch part way through the first.
        /// </summary>
        private bool _isActivating = false;


        public PageManager(IEnumerable<IObberaPage> pages, IDatabase database, IApplicationConfig applicationConfig)
        {
            _pageHistory = new List<PageInfo>();
            _pageList = new SortedList<int, PageInfo>();
            _categories = new List<string>();
            _tasks = new List<PageTask>();
            _database = database;
            var modulInfos = new List<ModulInfo>();

            foreach (IObberaPage page in pages)
            {
                var newPage = new PageInfo();
                newPage.Name = page.GetName();
                newPage.Category = page.GetCategory();
                newPage.IsChild = page.IsChildModul();
                newPage.IsEnabled = page.IsEnabled();
                newPage.Bitmap = page.GetImageSource();
                newPage.ModulIndex = (ModulIndex) page.GetIndex();
                newPage.Page = page;
                page.ModulState += OnEnabledChanged;
                page.LinkModul += OnLinkModul;
                // SortedList.Add throws ArgumentException on a duplicate key, so two pages
                // returning the same index stop construction.
                _pageList.Add(page.GetIndex(), newPage);

                var modulInfo = new ModulInfo
                {
                    ImgSource = newPage.Bitmap,
                    Index = (int) newPage.ModulIndex,
                    IsChild = newPage.IsChild,
                    Name = newPage.Name,
                    PreviewHeader = page.PreviewHeader(applicationConfig.ApplicationNameShort),
                    PreviewText = page.PreviewText(applicationConfig.ApplicationNameShort),
                    PreviewBitmap = page.PreviewImage(applicationConfig.ApplicationNameShort)
                };

                modulInfos.Add(modulInfo);
            }

            // Runs as a second pass so that each page receives the complete ModulInfo list,
            // including entries for pages that come later in the input.
            foreach (var mod in _pageList)
            {
                IObberaPage obberaPage = mod.Value.Page;
                obberaPage.MaybeAs<IRequiresModulMetadata>(p => p.SetModuleMetadata(modulInfos));                
            }

            BuildCategoriesList();
        }

        public event EventHandler CategoryChanged;
        public event EventHandler TaskChanged;

        private Frame Frame
        {
            get { return _applicationframe; }
        }

        public IDatabase Database
        {
            get { return _database; }
        }

        /// <summary>
        /// Lets the current page refuse closing: returns its Deactivate result, or true when no
        /// page has been shown yet.
        /// </summary>
        public bool Close()
        {
            if (_actualPage == null)
            {
                return true;
            }

            return _actualPage.Page.Deactivate();
        }

        /// <summary>
        /// Ignores the sender and re-reads IsEnabled for every page; PageTask objects already in
        /// _tasks keep their old flag until the next SetActualCategory rebuilds them.
        /// </summary>
        public void OnEnabledChanged(object sender, StateEventArgs e)
        {
            foreach (var mod in _pageList)
            {
                mod.Value.IsEnabled = mod.Value.Page.IsEnabled();
            }
        }

        /// <summary>
        /// Categories are kept in first-seen order while walking pages by ascending index, and the
        /// initial page is left out; pages with other indexes may still share its category.
        /// </summary>
        private void BuildCategoriesList()
        {
            // Build list of all available categories
            foreach (var element in _pageList)
            {
                if (element.Value.ModulIndex == ModulIndex.InitialPage)
                {
                    continue;
                }
                string category = element.Value.Category;
                if (!_categories.Contains(category))
                {
                    _categories.Add(category);
                }
            }
        }
       
        #region IPageManager

        #region Model
        /// <summary>
        /// Returns the live list, so callers see the same instance the manager fills.
        /// </summary>
        public List<string> Categories
        {
            get { return _categories; }
        }

        public List<PageTask> Tasks
        {
            get { return _tasks; }
        }

        /// <summary>
        /// Child pages and the initial page never become tasks. Example: if category "A" holds
        /// pages 3 and 7 and the current page is in "B", tasks become [3, 7] and page 3 is
        /// activated; if the current page is already in "A", only the list is rebuilt.
        /// </summary>
        public void SetActualCategory(string actualCategory)
        {
            _tasks.Clear();

            // Add all tasks to list
            foreach (var element in _pageList)
            {
                if (element.Value.Category != actualCategory || element.Value.IsChild || element.Value.ModulIndex == ModulIndex.InitialPage)
                {
                    continue;
                }
                var pageTask = new PageTask(element.Value.Name, element.Value.Bitmap, (int) element.Value.ModulIndex,
                                            element.Value.IsEnabled, SetTask);
                _tasks.Add(pageTask);
            }

            // Raise a CategoryChanged
            if (CategoryChanged != null)
            {
                CategoryChanged(this, EventArgs.Empty);
            }

            if (_actualPage != null)
            {
                if (_actualPage.Category != actualCategory)
                {
                    if (_tasks.Count > 0)
                    {
                        SetActualTask((ModulIndex) (_tasks[0].Index));
                    }
                }
            }
            else
            {
                if (_tasks.Count > 0)
                {
                    SetActualTask((ModulIndex) (_tasks[0].Index));
                }
            }
        }

        public string ActualCategory
        {
            get
            {
                if (_actualPage != null)
                {
                    return _actualPage.Category;
                }
                return string.Empty;
            }
        }

        public ModulIndex ActualTask
        {
            get
            {
                if (_actualPage != null)
                {
                    return _actualPage.ModulIndex;
                }
                return ModulIndex.None;
            }
        }

        public string ActualTaskName
        {
            get
            {
                if (_actualPage != null)
                {
                    return _actualPage.Name;
                }
                return string.Empty;
            }
        }

        public bool ActualTaskIsChild
        {
            get
            {
                return _actualPage != null
                       && _actualPage.IsChild;
            }
        }
        #endregion
        #region Task Changed
        private void SetActualTask(ModulIndex requestedIndex)
        {
            SetActualTask(new LinkModulEventArgs((int) requestedIndex));
        }
        
        /// <summary>
        /// Every switch request ends here, whether from a task button, a page link, NavigateTo or
        /// history.
        /// </summary>
        private void SetActualTask(LinkModulEventArgs linkModulEvent)
        {
            if (_isActivating)
            {
                return;
            }
            var requestedTask = (ModulIndex) linkModulEvent.ModulIndex;
            Log.Info("PageManager::SetActualTask " + requestedTask);

            try
            {
                _isActivating = true;

                if (_actualPage != null)
                {
                    // The || short-circuits: if the requested page is already shown, Deactivate is
                    // never called on it.
                    if (ActualPageIsRequestedPage(requestedTask) || ActualPageDeniesDeactivation()) 
                    {                        
                        _isActivating = false;
                        Log.Info("PageManager::Could not switch to page with index " + requestedTask +
                                 " due to currentpage with index " + _actualPage.ModulIndex);
                        return;
                    }
                }

                // Without a frame and a database the request is dropped quietly, apart from the
                // log lines before this point.
                if (Frame != null && _database != null)
                {
                    // Request page from pagelist
                    PageInfo page = (from p in _pageList.Values where p.ModulIndex == requestedTask select p).FirstOrDefault();

                    if (page != null)
                    {
                        ActivatePage(page, linkModulEvent.ModuleArgument);
                    }
                    else
                    {
                        Log.Info(m => m("PageManager:: Page with index " + requestedTask + " not found"));
                    }
                }
            }
            finally
            {
                _isActivating = false;
            }
        }

        private bool ActualPageDeniesDeactivation()
        {
             return !_actualPage.Page.Deactivate();
        }

        private bool ActualPageIsRequestedPage(ModulIndex requestedTask)
        {
            return _actualPage.ModulIndex == requestedTask;
        }

        /// <summary>
        /// The wait cursor is scoped to the using block, so it covers activation, history, category
        /// refresh and the TaskChanged listeners.
        /// </summary>
        private void ActivatePage(PageInfo pageInfo, object argument)
        {
            using (new OverrideCursor(Cursors.Wait))
            {
                IObberaPage page = pageInfo.Page;
                Log.Info("PageManager::SetActualTask set new actual task " + pageInfo.ModulIndex);
                page.ActivateWPF(Frame, _database, argument);
                _pageHistory.Add(pageInfo);
                _actualPage = pageInfo;
                // Cleared before SetActualCategory; with the new page's own category no second
                // switch follows, and the task list is only rebuilt.
                _isActivating = false;
                SetActualCategory(_actualPage.Category);

                if (TaskChanged != null)
                {
                    TaskChanged(this, EventArgs.Empty);
                }

                // Called last, after the history, the category tasks and the TaskChanged listeners
                // have all been updated.
                page.IsActivated();
            }
        }

        /// <summary>
        /// Callback given to each PageTask; only a boxed int passes the check, so a boxed
        /// ModulIndex value would be ignored.
        /// </summary>
        private void SetTask(object index)
        {
            if (index is int)
            {
                SetActualTask((ModulIndex) index);
            }
        }

        private void OnLinkModul(object sender, LinkModulEventArgs e)
        {
            SetActualTask(e);
        }
        #endregion
        #endregion

        #region Navigation
        public void ShowHomePage()
        {
            Log.Info("PageManager::ShowHomePage");
            _tasks.Clear();
            if (CategoryChanged != null)
            {
                CategoryChanged(this, EventArgs.Empty);
            }

            SetActualTask(ModulIndex.InitialPage);
        }

        public void ActivatePreviousTask()
        {
            Log.Info(m => m("PageManager::ActivatePreviousTask"));
            // Example: history [A, B, C] gives index 1, so B is requested. After activation the
            // history is [A, B, C, B]. Removing index 2 and then index 1 leaves [A, B], with B as
            // the current page.
            int index = _pageHistory.Count - 2;
            if (index < 0)
            {
                return;
            }
            PageInfo info = _pageHistory[index];
            PageInfo previousPage = _actualPage;
            SetActualTask(info.ModulIndex);
            // If the current page refused to deactivate, nothing changed and the history is left
            // untouched.
            if (_actualPage != previousPage)
            {
                _pageHistory.RemoveAt(index + 1);
                _pageHistory.RemoveAt(index);
            }
        }

        /// <summary>
        /// Activates pages in ascending index order. Once a page refuses deactivation, every later
        /// request is skipped by SetActualTask.
        /// </summary>
        public void SmokeTestAllPages()
        {
            Log.Info("Starting to activate all pages");
            foreach (PageInfo pageInfo in _pageList.Values)
            {
                SetActualTask(pageInfo.ModulIndex);
            }
            Log.Info("Done with activating all pages");
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Literale einem lokalisierbaren Parameter nicht als Argument übergeben", Justification = "Reviewed.")]
        [SuppressMessage("Potential", "CC0038:Consider replacing 'foreach' with FindAll", Justification = "Reviewed.")]
        public void CheckXaml()
        {
            // The scan is rooted at the process's current working directory, not at the
            // executable's folder.
            var xamlChecker = new XamlChecker(Environment.CurrentDirectory);
            xamlChecker.Scan();
        }

        #endregion

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        void IFrameAcceptor.AcceptFrame(Frame frame)
        {
            _applicationframe = frame;
        }

        /// <summary>
        /// Goes through OnLinkModul so that outside navigation follows the same path as a page's
        /// own link event and carries the argument along.
        /// </summary>
        void INavigationService.NavigateTo(ModulIndex modulIndex, object argument)
        {
            OnLinkModul(this, new LinkModulEventArgs((int) modulIndex, argument));
        }
    }
}
