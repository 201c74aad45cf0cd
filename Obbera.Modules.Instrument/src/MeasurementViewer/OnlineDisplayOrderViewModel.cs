/*
 * Keeps the two channel lists of the display-order tab: AllItems holds the channels that are not
 * shown, and SelectedItems is the protocol's own Channels collection, so its contents and order
 * are what gets displayed. Six commands move channels between the lists or shift one within
 * SelectedItems. Each command is created lazily and registered with a CommandRefreshContainer,
 * which is requeried whenever either list or either selection changes, so the buttons enable and
 * disable in step. A change to the protocol's available online channels rebuilds both lists with
 * every channel shown, and the protocol's Started event sets IsMeasurementStarted.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Collections.Specialized;
using Obbera.BusinessObjects.Measurement.Interfaces;
using System.Windows.Input;
using Obbera.BusinessObjects.Measurement;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class OnlineDisplayOrderViewModel : OnlineViewModel
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();




        #region Private Fields

        private IProtocol _protocol;
        private IChannel _selectedItemLeft;
        private IChannel _selectedItemRight;

        /// <summary>
        /// Each command field stays null until its property getter first runs, and the constructor
        /// reads all six.
        /// </summary>
        private AdHocCommand _lineUpCommand;
        private AdHocCommand _lineDownCommand;
        private AdHocCommand _deleteAllCommand;
        private AdHocCommand _deleteOneCommand;
        private AdHocCommand _addAllCommand;
        private AdHocCommand _addOneCommand;
        private readonly CommandRefreshContainer _commandContainer;
        private bool _isMeasurementStarted;
        #endregion

        #region ctor



        /// <summary>
        /// Instanciates a new OnlineDisplayOrderViewModel
        /// </summary>
        public OnlineDisplayOrderViewModel(IProtocol protocol)
            : base(ResourceHandler.GetResourceManager())
        {
            _protocol = protocol;
            AllItems = new ObservableCollection<IChannel>();
            // Any add, remove or reset of the available channels triggers a full rebuild of both
            // lists, not an incremental update.
            protocol.AvailableOnlineChannels.CollectionChanged +=
                new NotifyCollectionChangedEventHandler(OnAvailableChannelsChanged);

         
            this.ObberaTabItem = new ObberaTabItem
            {
                Header = localize["Tab.DisplayOrder.Text"],
                Content = new OnlineDisplayOrder { DataContext = this },

            };


      

            // Reading the six command properties here creates them, so the container requeries the
            // same instances the view binds to. The selection setters call Requery, so this
            // container must exist before they run.
            _commandContainer = new CommandRefreshContainer(new ICommand[] { this.LineUp, this.LineDown, this.DeleteOne, this.DeleteAll, this.AddAll, this.AddOne });
            // Every add, remove, move or clear on either list requeries the commands, so AddAll,
            // DeleteAll, LineUp and LineDown follow list sizes and positions.
            this.AllItems.CollectionChanged += (s, e) => _commandContainer.Requery();
            this.SelectedItems.CollectionChanged += (s, e) => _commandContainer.Requery();
            this.IsMeasurementStarted = false;
            this.AdornerText = localize["Info.DisplayOrderStarted.Text"];
            // Only this event sets the flag to true; the constructor starts it at false.
            _protocol.Started += (sender, e) => this.IsMeasurementStarted = true;
        }
        #endregion

        #region private methods

        private void OnAvailableChannelsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.AllItems.Clear();
            // SelectedItems is the protocol's Channels collection, so this empties the protocol's
            // shown channels before they are refilled below.
            this.SelectedItems.Clear();

            // Every available channel ends up shown in its available order, and the hidden list
            // stays empty. For example, three available channels give SelectedItems a count of 3
            // and AllItems a count of 0.
            for (int i = 0; i < _protocol.AvailableOnlineChannels.Count; i++)
            {
                _protocol.AvailableOnlineChannels[i].UniqueLabel = _protocol.AvailableOnlineChannels[i].GetUniqueLabel();
                this.SelectedItems.Add(_protocol.AvailableOnlineChannels[i]);
            }
        }

        #endregion


        #region public Properties

        /// <summary>
        /// Channels hidden from the display, shown in the left list; the constructor starts it
        /// empty, and only the commands and the rebuild change it.
        /// </summary>
        public ObservableCollection<IChannel> AllItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Get/Set the SelectedItemLeft
        /// </summary>
        public IChannel SelectedItemLeft
        {
            get { return _selectedItemLeft; }
            set
            {
                _selectedItemLeft = value;
                _commandContainer.Requery();
                this.OnPropertyChanged("SelectedItemLeft");
            }
        }

        /// <summary>
        /// Get/Set the IsMeasurementStarted
        /// </summary>
        public bool IsMeasurementStarted
        {
            get { return _isMeasurementStarted; }
            set
            {
                _isMeasurementStarted = value;
                this.OnPropertyChanged("IsMeasurementStarted");
            }
        }

        /// <summary>
        /// Get/Set the SelectedItems
        /// </summary>
        public ObservableCollection<IChannel> SelectedItems
        {
            // This returns the protocol's collection itself, not a copy, so every command edits
            // the protocol's channel order directly.
            get { return _protocol.Channels; }
        }

        /// <summary>
        /// Get/Set the SelectedItemRight
        /// </summary>
        public IChannel SelectedItemRight
        {
            get { return _selectedItemRight; }
            set
            {
                _selectedItemRight = value;
                _commandContainer.Requery();
                this.OnPropertyChanged("SelectedItemRight");
            }
        }


        #endregion

        #region public AdHocCommands

        public ICommand AddOne
        {
            get
            {
                return _addOneCommand ?? (_addOneCommand = new AdHocCommand
                {
                    SetCanExecute = _ => this.SelectedItemLeft != null,
                    SetExecute = _ =>
                    {
                        // The item is added before it is removed, so SelectedItemLeft is still
                        // used while it refers to the item; removing it from a bound list can
                        // clear the selection.
                        this.SelectedItems.Add(this.SelectedItemLeft);
                        this.AllItems.Remove(this.SelectedItemLeft);
                    }
                });
            }
        }

        public ICommand AddAll
        {
            get
            {
                return _addAllCommand ?? (_addAllCommand = new AdHocCommand
                {
                    SetCanExecute = _ => AllItems.Count > 0,
                    SetExecute = _ =>
                    {
                        // The items are copied first and the list is cleared afterwards, because
                        // removing items from a collection while a foreach runs over it throws.
                        foreach (var item in AllItems)
                        {
                            SelectedItems.Add(item);
                        }

                        AllItems.Clear();
                    }
                });
            }
        }

        public ICommand DeleteOne
        {
            get
            {
                return _deleteOneCommand ?? (_deleteOneCommand = new AdHocCommand
                {
                    SetCanExecute = _ => this.SelectedItemRight != null,
                    SetExecute = _ =>
                    {
                        // This mirrors AddOne: the item goes back to the end of the hidden list
                        // before it leaves the shown one.
                        this.AllItems.Add(this.SelectedItemRight);
                        this.SelectedItems.Remove(this.SelectedItemRight);
                    }
                });
            }
        }

        public ICommand DeleteAll
        {
            get
            {
                return _deleteAllCommand ?? (_deleteAllCommand = new AdHocCommand
                {
                    SetCanExecute = _ => SelectedItems.Count > 0,
                    SetExecute = _ =>
                    {
                        // As in AddAll, the clear comes after the loop so the enumerated
                        // collection is not changed mid-iteration.
                        foreach (var item in this.SelectedItems)
                        {
                            this.AllItems.Add(item);
                        }

                        this.SelectedItems.Clear();
                    }
                });
            }
        }

        public ICommand LineUp
        {
            get
            {
                return _lineUpCommand ?? (_lineUpCommand = new AdHocCommand
                {
                    SetCanExecute = _ => (this.SelectedItemRight != null)
                                         && (this.SelectedItems.IndexOf(this.SelectedItemRight) > 0),
                    SetExecute = _ =>
                    {
                        int index = this.SelectedItems.IndexOf(this.SelectedItemRight);
                        // The item swaps places with its predecessor; for example, index 2 moves
                        // to 1.
                        this.SelectedItems.Move(index, index - 1);
                    }
                });
            }
        }

        public ICommand LineDown
        {
            get
            {
                return _lineDownCommand ?? (_lineDownCommand = new AdHocCommand
                {
                    SetCanExecute = _ => (this.SelectedItemRight != null)
                                         && (this.SelectedItems.IndexOf(this.SelectedItemRight) < this.SelectedItems.Count - 1),
                    SetExecute = _ =>
                    {
                        int index = this.SelectedItems.IndexOf(this.SelectedItemRight);
                        // For example, index 1 in a list of 3 moves to index 2. Move raises
                        // CollectionChanged, which requeries both line commands.
                        this.SelectedItems.Move(index, index + 1);
                    }




                });

            }
        }
        #endregion

      







    }
}
