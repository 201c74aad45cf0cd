/*
 * Turns rows appended to a protocol's row collection into a stream for IObserver subscribers, with
 * a switchable view: the raw rows, running minima, running maxima or running averages. Every mode
 * receives every added row and keeps its own state, but only the active mode pushes to observers.
 * Because of that, switching to a stateful mode can immediately replay its current row. All modes
 * are found by reflection over the nested types and share one observer list. A collection Reset,
 * or a call to Reset, clears their state.
 */
using System.Collections.Generic;
using System;
using Obbera.BusinessObjects.Measurement.Interfaces;
using System.Collections.Specialized;
using System.Linq;

namespace Obbera.BusinessObjects.Measurement
{
    public class ObservableProtocol : IObservable<IMeasureDataRow>
    {
        private readonly IProtocol _protocol;

        private PushMode _activePushMode;
        private readonly List<DisposableObserver> _registeredObservers = new List<DisposableObserver>();
        private readonly List<PushMode> _availableModes = new List<PushMode>();

        public ObservableProtocol(IProtocol protocol)
        {
            _protocol = protocol;
            ((INotifyCollectionChanged)_protocol.MeasureDataRows).CollectionChanged += OnCollectionChanged;

            // The modes must exist before the switch, because PickupMode searches _availableModes.
            SetupAllPushModes();
            SwitchToMode<PushMode>();
        }

        public IDisposable Subscribe(IObserver<IMeasureDataRow> observer)
        {
            // Disposing the returned handle calls OnCompleted on the observer and then removes it
            // from the shared list.
            var disposableObserver = new DisposableObserver(observer, d => _registeredObservers.Remove(d));
            _registeredObservers.Add(disposableObserver);
            return disposableObserver;
        }

        public void CurrentValues()
        {
            SwitchToMode<PushMode>();
        }

        public void MinimaOnly()
        {
            SwitchToMode<MinimaMode>();
        }

        public void MaximaOnly()
        {
            SwitchToMode<MaximaMode>();
        }

        /// <summary>
        /// This selects the mode that keeps a running mean per channel.
        /// </summary>
        public void Averages()
        {
            SwitchToMode<MedianMode>();
        }

        public void Reset()
        {
            // Only the accumulated state is cleared. The active mode stays the same.
            _availableModes.ForEach(pm => pm.Reset());
        }

        #region pushmode
        
        /// <summary>
        /// The base mode passes each row through unchanged. Derived modes override
        /// MonitorAndTransform to keep state, and they return null to suppress a push.
        /// </summary>
        private class PushMode
        {
            private readonly List<DisposableObserver> _observers;
            private bool _isActive;

            public PushMode(List<DisposableObserver> observers)
            {
                _isActive = false;
                _observers = observers;
            }

            public void Push(IMeasureDataRow item)
            {
                // The row is cloned first, so a mode can keep and change it without altering the
                // protocol's row or the copies held by other modes.
                var transformedItem = item.Clone();
                transformedItem = MonitorAndTransform(transformedItem);

                // State is updated even while the mode is inactive. Only the push itself is gated.
                if (transformedItem != null && _isActive)
                {
                    // The row is cloned again, so observers cannot change the row the mode keeps.
                    push(transformedItem.Clone());
                }
            }

            protected void push(IMeasureDataRow measureDataRow)
            {
                // ToList takes a snapshot, so an observer that disposes itself during OnNext does
                // not change the list being enumerated.
                foreach (var observer in _observers.ToList())
                {
                    observer.Push(measureDataRow);
                }
            }

            protected virtual IMeasureDataRow MonitorAndTransform(IMeasureDataRow item)
            {
                return item;
            }

            public virtual void Reset()
            {
            }

            public void Activate()
            {
                _isActive = true;

                // A stateful mode sends its current row as soon as it is activated, instead of
                // waiting for the next added row.
                if (HasState)
                {
                    PushState();
                }
            }

            public void Deactivate()
            {
                _isActive = false;
            }

            protected virtual bool HasState
            {
                get { return false; }
            }

            protected virtual void PushState()
            {
            }

            protected bool OldInvalidAndNewValid(IMeasureValue oldValue, IMeasureValue newValue)
            {
                return oldValue.IsInvalid() && !newValue.IsInvalid();
            }
        }

        /// <summary>
        /// Keeps a running arithmetic mean per channel. The first row received becomes the
        /// accumulator, and its values are overwritten in place by later rows.
        /// </summary>
        private class MedianMode : PushMode
        {
            private IMeasureDataRow _median;
            private int _countedRows;
            private int[] _validRows;

            public MedianMode(List<DisposableObserver> observers)
                : base(observers)
            {
            }

            protected override IMeasureDataRow MonitorAndTransform(IMeasureDataRow item)
            {
                _countedRows++;
                if (IsFirstItem())
                {
                    _median = item;
                    // Per channel, this counts how many valid values have been seen, starting from
                    // the first row.
                    _validRows = item.MeasureValues.Select(v => v.IsInvalid() ? 0 : 1).ToArray();
                    return item;
                }

                for (var i = 0; i < item.MeasureValues.Count; i++)
                {
                    if (!item[i].IsInvalid())
                    {
                        _validRows[i]++;
                    }

                    // _countedRows is overwritten with this channel's valid count, with a minimum
                    // of 1, and CalculateNewAverage uses it as n.
                    _countedRows = Math.Max(_validRows[i], 1);
                    CalculateNewAverage(_median[i], item[i]);
                }

                return _median;
            }

            public override void Reset()
            {
                _median = null;
                // _validRows is not cleared here. It is rebuilt when the next row arrives, because
                // _median is null again.
                _countedRows = 0;
            }

            protected override bool HasState
            {
                get { return true; }
            }

            protected override void PushState()
            {
                if (_median != null)
                {
                    push(_median.Clone());
                }
            }

            private bool IsFirstItem()
            {
                return _median == null;
            }

            private void CalculateNewAverage(IMeasureValue median, IMeasureValue newMeasureValue)
            {
                // The first valid value after invalid ones replaces the mean outright.
                if (OldInvalidAndNewValid(median, newMeasureValue))
                {
                    median.ValueAsFloat = newMeasureValue.ValueAsFloat;
                    return;
                }

                var newValue = newMeasureValue.IsInvalid() ? median.ValueAsFloat : newMeasureValue.ValueAsFloat;
                // An invalid new value is replaced by the current mean, which leaves the mean
                // unchanged. For example, a mean of 10 from 2 values plus a new 13 gives n = 3 and
                // (13 + 2 × 10) / 3 = 11.
                median.ValueAsFloat = (newValue + ((_countedRows - 1) * median.ValueAsFloat)) / _countedRows;
            }
        }

        /// <summary>
        /// Keeps the last merged row, where each channel holds its extreme so far.
        /// _acceptableChange receives the comparer result of old against new and returns true when
        /// the old value should stay.
        /// </summary>
        private abstract class MinMaxMode : PushMode
        {
            private readonly Func<int, bool> _acceptableChange;
            private IMeasureDataRow _lastRow;
            private readonly MeasureValueComparer _valueComparer = new MeasureValueComparer();

            protected MinMaxMode(List<DisposableObserver> observers, Func<int, bool> acceptableChange) : base(observers)
            {
                _acceptableChange = acceptableChange;
            }

            protected override IMeasureDataRow MonitorAndTransform(IMeasureDataRow item)
            {
                if (_lastRow == null)
                {
                    _lastRow = item;
                    return item;
                }

                var valueHasChanged = DefineMapOfChangedValues(item);
                // Channels with no change take the old value into the new row, so the new row
                // carries every extreme forward.
                var valuesChanged = ModifyNewLastRowDueToCapturedChanges(item, valueHasChanged);

                // The merged row becomes the new reference even when nothing changed. Returning
                // null then suppresses the push.
                _lastRow = item;
                return valuesChanged ? item : null;
            }

            public override void Reset()
            {
                _lastRow = null;
            }

            protected override bool HasState
            {
                get { return true; }
            }

            protected override void PushState()
            {
                if (_lastRow != null)
                {
                    push(_lastRow.Clone());
                }
            }

            private List<bool> DefineMapOfChangedValues(IMeasureDataRow item)
            {
                return _lastRow.MeasureValues.Zip(item.MeasureValues, Tuple.Create).Select(HasValueChanged).ToList();
            }

            private bool ModifyNewLastRowDueToCapturedChanges(IMeasureDataRow item, List<bool> valueHasChanged)
            {
                var atLeastOneMeasuredValueChanged = false;

                for (var i = 0; i < item.MeasureValues.Count; i++)
                {
                    if (valueHasChanged[i])
                    {
                        atLeastOneMeasuredValueChanged = true;
                        continue;
                    }

                    item[i] = _lastRow[i];
                }

                return atLeastOneMeasuredValueChanged;
            }

            private bool HasValueChanged(Tuple<IMeasureValue, IMeasureValue> pair)
            {
                // An invalid new value never counts as a change, so the previous value is kept.
                if (pair.Item2.IsInvalid())
                {
                    return false;
                }

                if (OldInvalidAndNewValid(pair.Item1, pair.Item2))
                {
                    return true;
                }

                // The comparer throws if the two values differ in channel name or value type.
                var comparison = _valueComparer.Compare(pair.Item1, pair.Item2);
                // In MinimaMode, old 5 and new 3 give 1, which is not acceptable, so the channel
                // changes. New 7 gives -1, which is acceptable, so 5 is kept.
                return _acceptableChange(comparison) == false;
            }
        }

        private class MinimaMode : MinMaxMode
        {
            /// <summary>
            /// Keep the old value while it is at most the new one.
            /// </summary>
            public MinimaMode(List<DisposableObserver> observers)
                : base(observers, c => c <= 0)
            {
            }
        }

        private class MaximaMode : MinMaxMode
        {
            /// <summary>
            /// Keep the old value while it is at least the new one.
            /// </summary>
            public MaximaMode(List<DisposableObserver> observers)
                : base(observers, c => c >= 0)
            {
            }
        }

        #endregion

        /// <summary>
        /// Wraps a subscriber and runs a removal callback when disposed.
        /// </summary>
        private class DisposableObserver : IDisposable
        {
            private readonly IObserver<IMeasureDataRow> _observer;
            private readonly Action<DisposableObserver> _actionWhenDisposed;

            public DisposableObserver(IObserver<IMeasureDataRow> observer, Action<DisposableObserver> actionWhenDisposed)
            {
                _observer = observer;
                _actionWhenDisposed = actionWhenDisposed;
            }

            public void Dispose()
            {
                _observer.OnCompleted();
                _actionWhenDisposed(this);
            }

            public void Push(IMeasureDataRow measure)
            {
                _observer.OnNext(measure);
            }
        }

        
        private void SetupAllPushModes()
        {
            // This instantiates every non-abstract nested type assignable to PushMode, PushMode
            // itself included, and passes each the shared observer list. Each such type therefore
            // needs a constructor that takes List<DisposableObserver>.
            _availableModes.AddRange(
                GetType()
                .GetNestedTypes(System.Reflection.BindingFlags.NonPublic)
                .Where(t => !t.IsAbstract && (t.Equals(typeof(PushMode)) || (t.BaseType != null && typeof(PushMode).IsAssignableFrom(t))))
                .Select(t => (PushMode)Activator.CreateInstance(t, _registeredObservers)));
        }

        private void SwitchToMode<T>() where T : PushMode
        {
            // The previous mode is deactivated first, so only one mode pushes at a time.
            if (_activePushMode != null)
            {
                _activePushMode.Deactivate();
            }

            _activePushMode = PickupMode<T>();
            _activePushMode.Activate();
        }

        private PushMode PickupMode<T>() where T : PushMode
        {
            // The type must match exactly, so asking for PushMode does not pick one of its
            // subclasses.
            return _availableModes.Find(p => p.GetType() == typeof(T));
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Each new row goes to every mode in turn, whether or not that mode is active.
                foreach (IMeasureDataRow item in e.NewItems)
                {
                    var localItem = item;
                    _availableModes.ForEach(mode => mode.Push(localItem));
                }
            }
            // Other collection changes, such as Remove, Replace or Move, are ignored.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _availableModes.ForEach(mode => mode.Reset());
            }
        }

    }
}
