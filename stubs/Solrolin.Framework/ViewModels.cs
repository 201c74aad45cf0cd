// Stand-in for the in-house Solrolin.Framework (view models, their creation from the container, their
// data templates and the sub view model dialog); the real library isn't available here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Autofac;
using Solrolin.Framework.WPF.Commands;

namespace Solrolin.Framework.WPF.ViewModels
{
    /// <summary>Pairs a view model type with the view that shows it.</summary>
    public interface IViewModelDescriptor
    {
        Type ViewModelType { get; }
        Type ViewType { get; }
    }

    public class ViewModelDescriptor<TViewModel, TView> : IViewModelDescriptor
    {
        public Type ViewModelType
        {
            get { return typeof(TViewModel); }
        }

        public Type ViewType
        {
            get { return typeof(TView); }
        }
    }

    public interface IViewModel
    {
        string DisplayName { get; set; }

        /// <summary>A view model shown in a dialog over this one while it is set; null closes the dialog.</summary>
        IViewModel SubViewModel { get; set; }

        T CreateViewModel<T>();

        void RegisterDataTemplate(IViewModelDescriptor descriptor);
    }

    /// <summary>Creates view models from the application's container.</summary>
    public static class ViewModelFactory
    {
        internal static global::Autofac.IContainer Container { get; set; }

        public static T CreateViewModel<T>(IViewModel parent, string name)
        {
            return Container.ResolveNamed<T>(name);
        }

        public static T CreateViewModel<T>(IViewModel parent)
        {
            return Container.Resolve<T>();
        }
    }

    public class ViewModel : IViewModel, INotifyPropertyChanged, IDataErrorInfo, ICommandSink
    {
        private string _displayName;
        private IViewModel _subViewModel;
        private object _subViewModelWindow; // a Window, typed object so that view models load where WPF is absent

        public ViewModel()
        {
            DataTemplates.Track(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                NotifyPropertyChanged("DisplayName");
            }
        }

        public IViewModel SubViewModel
        {
            get { return _subViewModel; }
            set
            {
                _subViewModel = value;
                NotifyPropertyChanged("SubViewModel");
                if (ViewModelFactory.Container != null)
                    ShowSubViewModel(value);
            }
        }

        public virtual string Error
        {
            get { return null; }
        }

        public virtual string this[string columnName]
        {
            get { return null; }
        }

        public T CreateViewModel<T>()
        {
            return ViewModelFactory.CreateViewModel<T>(this);
        }

        public void RegisterDataTemplate(IViewModelDescriptor descriptor)
        {
            DataTemplates.Register(descriptor);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Closes the dialog of the previous sub view model and shows the new one in the
        /// application's dialog window ("Application.DialogWindow", else the framework's
        /// "Application.DefaultDialogWindow"), titled by its DisplayName, once the caller has
        /// returned.
        /// </summary>
        private void ShowSubViewModel(IViewModel value)
        {
            if (_subViewModelWindow != null)
            {
                var previous = (Window)_subViewModelWindow;
                _subViewModelWindow = null;
                previous.Close();
            }
            if (value == null)
                return;
            Window window = ViewModelFactory.Container.ResolveOptionalNamed<Window>("Application.DialogWindow")
                ?? ViewModelFactory.Container.ResolveNamed<Window>("Application.DefaultDialogWindow");
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ShowInTaskbar = false;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.DataContext = value;
            window.Content = value;
            window.SetBinding(Window.TitleProperty, new Binding("DisplayName"));
            if (Application.Current != null && Application.Current.MainWindow != window)
                window.Owner = Application.Current.MainWindow;
            window.Closed += (s, e) =>
            {
                if (_subViewModelWindow == window)
                {
                    _subViewModelWindow = null;
                    _subViewModel = null;
                    NotifyPropertyChanged("SubViewModel");
                }
            };
            _subViewModelWindow = window;
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_subViewModelWindow == window)
                    window.ShowDialog();
            }));
        }
    }

    /// <summary>
    /// Gives the application a data template per registered view model: for every view model
    /// created whose type matches a descriptor (the descriptor may name an interface), a template
    /// keyed by the view model's class builds the descriptor's view.
    /// </summary>
    internal static class DataTemplates
    {
        private static readonly List<IViewModelDescriptor> Descriptors = new List<IViewModelDescriptor>();
        private static readonly HashSet<Type> ViewModelTypes = new HashSet<Type>();

        public static void Register(IViewModelDescriptor descriptor)
        {
            Descriptors.Add(descriptor);
            foreach (Type type in ViewModelTypes.Where(descriptor.ViewModelType.IsAssignableFrom).ToList())
                AddTemplate(type, descriptor.ViewType);
        }

        public static void Track(object viewModel)
        {
            Type type = viewModel.GetType();
            if (!ViewModelTypes.Add(type))
                return;
            IViewModelDescriptor descriptor = Descriptors.LastOrDefault(d => d.ViewModelType.IsAssignableFrom(type));
            if (descriptor != null)
                AddTemplate(type, descriptor.ViewType);
        }

        private static void AddTemplate(Type viewModelType, Type viewType)
        {
            if (Application.Current == null)
                return;
            var template = new DataTemplate(viewModelType) { VisualTree = new FrameworkElementFactory(viewType) };
            Application.Current.Resources[new DataTemplateKey(viewModelType)] = template;
        }
    }
}
