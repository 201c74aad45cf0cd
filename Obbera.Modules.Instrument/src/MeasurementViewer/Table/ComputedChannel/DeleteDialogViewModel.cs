/*
 * Backs a dialog where the user ticks computed channels from a shared channel collection and
 * removes them from the current protocol. Setting Channels, and each opening through IsOpen,
 * rebuilds a list of checkable wrappers over only the IComputedChannel entries. OkCommand stays
 * disabled until a wrapper is ticked, then passes each ticked channel to the computed-channel
 * model for removal and closes the dialog. CancelCommand unticks everything and closes without
 * touching the protocol.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel
{
    internal sealed class DeleteDialogViewModel : PropertyChangedNotifierObject, ILocalizeSupport
    {
        private bool isOpen;
        private System.Windows.Input.ICommand cancelCommand;
        private System.Windows.Input.ICommand okCommand;
        private ObservableCollection<IChannel> channels;
        private ObservableCollection<CheckableComputedChannel> checkableComputedChannels;
        private readonly IComputedChannelModel model;
        private readonly IProtocol protocol;

        #region Constructor

        /// <summary>
        /// Channels is assigned through its property, so the checkable list is built right away;
        /// the model and protocol are used later, when OK removes channels.
        /// </summary>
        public DeleteDialogViewModel(ObservableCollection<IChannel> channels, IProtocol currentProtocol)
        {                                     
            Channels = channels;
            model = new Obbera.BusinessObjects.Measurement.ComputedChannel.ComputedChannelModel();
            protocol = currentProtocol;

            // set Localizer
            localize = new LocalizerClass(ResourceHandler.GetResourceManager());
        }

        #endregion

        #region Properties

        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
            set
            {
                // Only a real change of state runs the rebuild, so setting true twice does not
                // discard the user's ticks.
                if (isOpen != value)
                {
                    isOpen = value;
                    OnPropertyChanged(() => IsOpen);

                    // create list of IComputedChannels every time the dialog opens to ensure that the list contains the most recent channels 
                    if (isOpen)
                    {
                        CheckableComputedChannels = CreateCheckableComputedChannels();
                    }
                }
            }
        }

        #region CancelCommand

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // The command is created on first access and cached, so later reads return the
                // same instance.
                return cancelCommand ?? (cancelCommand = new RelayCommand(param => this.CancelCommandCommandExecute(param)));
            }
        }

        private void CancelCommandCommandExecute(object param)
        {
            // reset checkbox "selected" so that they are deselected when dialog opens the next time
            if (CheckableComputedChannels != null)
            {
                foreach (var channel in CheckableComputedChannels)
                {
                    channel.IsChecked = false;
                }
            }
            IsOpen = false;
        }

        #endregion

        #region OkCommand

        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                return okCommand ?? (okCommand = new RelayCommand(
                     param => this.OkCommandCommandExecute(param),
                     param => this.OkCommandCanExecute(param)));
            }
        }

        private bool OkCommandCanExecute(object param) 
        {
            // OK is enabled only while a wrapper is ticked; e.g. two computed channels with
            // neither ticked give a count of 0 and a disabled button.
            return CheckableComputedChannels.Where(channel => channel.IsChecked).Count() > 0;
        }

        private void OkCommandCommandExecute(object param)
        {
            // Removal runs before closing; the ticks are not reset here because the next opening
            // builds new wrapper objects.
            RemoveSelectedChannels();
            IsOpen = false;
        }

        #endregion
       
        public ObservableCollection<IChannel> Channels
        {
            get
            {
                return channels;
            }
            set
            {
                // A new source replaces the checkable list so it matches that source; the old
                // wrappers and their ticks are dropped.
                if (channels != value)
                {
                    channels = value;
                    OnPropertyChanged(() => Channels);
                    CheckableComputedChannels = CreateCheckableComputedChannels();
                }
            }
        }

        public ObservableCollection<CheckableComputedChannel> CheckableComputedChannels
        {
            get
            {
                return checkableComputedChannels;
            }
            // Only this class swaps the list, and each swap raises a notification so bound lists
            // refresh.
            private set
            {
                if (checkableComputedChannels != value)
                {
                    checkableComputedChannels = value;
                    OnPropertyChanged(() => CheckableComputedChannels);
                }
            }
        }

        #endregion
     
        #region Methods
        
        private void RemoveSelectedChannels()
        {
            // Where is lazy, so the tick state is read while the loop runs, not when this line
            // executes.
            var selectedChannels = CheckableComputedChannels.Where(checkedChannel => checkedChannel.IsChecked);

            foreach (var channel in selectedChannels)
            {
                // Each ticked wrapper's channel goes to the model together with the protocol given
                // to the constructor.
                model.RemoveComputedChannelFromProtocol(channel.ComputedChannel as IComputedChannel, protocol);
            }
        }

        private ObservableCollection<CheckableComputedChannel> CreateCheckableComputedChannels()
        {
            // A new collection is returned on every call, empty when Channels holds no computed
            // channels, so assigning it always counts as a change.
            ObservableCollection<CheckableComputedChannel> checkableChannels = new ObservableCollection<CheckableComputedChannel>();

            // Use only IComputedChannels for deleting
            var computedChannels = Channels.Where((IChannel channel) => channel is IComputedChannel);
            foreach (var channel in computedChannels)
            {
                checkableChannels.Add(new CheckableComputedChannel(channel));
            }

            return checkableChannels;
        }
        #endregion
        #region Localize
        /// <summary>
        /// Localizer built in the constructor from ResourceHandler's resource manager, exposed for
        /// localized text in bindings.
        /// </summary>
        public LocalizerClass localize
        {
            get;
            private set;
        }
        #endregion
    }
}
