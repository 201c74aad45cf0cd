/*
 * Holds the device's measuring locations in a list whose order matches their location indices on
 * the T835: ReadFromDevice fills it by index, and WriteToDevice and Delete pass each point's list
 * position back as its device index. It also deletes single points or every point on the device,
 * finds points by GUID and finds protocols by ID across all points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using T835UsbSer;

namespace ElnoRex.Soldalin
{
    public class T835MeasPoints : DeviceBaseStructure
    {
        public List<T835MeasPoint> MeasurePoints { set; get; }

        public T835MeasPoints()
        {
            this.MeasurePoints = new List<T835MeasPoint>();
        }

        public override Boolean ReadFromDevice(T835Driver device)
        {
            Int32 _locCount = 0;
            // Location -1 with protocol 0 asks for the number of stored locations; the list is
            // cleared only after this call succeeds.
            Int32 _dllresult = device.T835GetLogInfo(-1, 0, ref _locCount);
            if (!T835CommunicationError.SUCCEEDED(_dllresult))
            {
                return false;
            }
            MeasurePoints.Clear();

            for (int _index = 0; _index < _locCount; _index++)
            {
                T835MeasPoint _measPoint = new T835MeasPoint();
                // A failed point ends the read with false and leaves the points read so far in the
                // list.
                if (!_measPoint.ReadFromDevice(_index, device))
                {
                    return false;
                }
                MeasurePoints.Add(_measPoint);
            }
            return true;
        }

        /// <summary>
        /// Clears all measPoints from device
        /// </summary>
        /// <param name="device"></param>
        /// <returns>True if successful, false if not</returns>
        public override Boolean WriteToDevice(T835Driver device)
        {
            Boolean success = true;
            // Each point is written as an existing location at its list position; unchanged points
            // report success without a device call, and a failure doesn't stop the loop but makes
            // the overall result false.
            for (int index = 0; index < MeasurePoints.Count; index++)
            {
                success &= MeasurePoints[index].WriteToDevice(index, device, false);
            }
            return success;
        }

        public Boolean ClearAllMeasPoints(T835Driver device)
        {
            Int32 _locCount = 0;
            Int32 _dllresult = device.T835GetLogInfo(-1, 0, ref _locCount);
            if (T835CommunicationError.SUCCEEDED(_dllresult))
            {
                for (int _index = 0; _index < _locCount; ++_index)
                {
                    // Deletes the first location once for each counted location instead of walking
                    // up the indices; the results of the single deletes aren't checked.
                    _dllresult = device.T835DeleteLocation(0); // always 0
                }
            }
			

            // count of points on the device
            // must be 0
            device.T835GetLogInfo(-1, 0, ref _locCount);
            // Success is judged only by the recount reporting no locations left.
            if ( _locCount == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Find measPoint by GUID
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public T835MeasPoint FindPointByGUID(String guid)
        {
            T835MeasPoint _subItem = null;
            foreach (T835MeasPoint measPoint in this.MeasurePoints)
            {
                if (measPoint.Guid == guid)
                {
                    _subItem = measPoint;
                    break;  // The measPoint has been found
                }
            }
            return _subItem;
        }
												
        /// <summary>
        /// Returns the list position of the first match, or -1 if none; GUID strings are compared
        /// ordinally and case-sensitively.
        /// </summary>
        public Int32 FindPointIndexByGUID(String guid)
        {
            Int32 _subItemIndex = -1;
			Int32 _counter = 0;
            foreach (T835MeasPoint measPoint in this.MeasurePoints)
            {
                if (measPoint.Guid == guid)
                {
                    _subItemIndex = _counter;
                    break;  // The measPoint has been found
                }
				++_counter;
            }
            return _subItemIndex;
        }

        /// <summary>
        /// Deletes the measuring point with the given GUID.
        /// </summary>
        /// <param name="device">Reference to the busdriver</param>
        /// <param name="guid">GUID of the measpoint being deleted</param>
        /// <returns>True, if every went ok</returns>
        public Boolean Delete(T835Driver device, String guid)
        {
            Boolean _success = false;

            for (int _index = 0; _index < MeasurePoints.Count; ++_index)
            {
                if (MeasurePoints[_index].Guid == guid)
                {
                    // The device location is deleted by the point's list position, and the point
                    // leaves the list even if the device call fails; false is also returned when
                    // no point has this GUID.
                    T835MeasPoint _mp = (T835MeasPoint)MeasurePoints[_index];
                    _success = _mp.Delete(device, _index);
                    MeasurePoints.Remove(_mp);
                    break;
                }
            }

            return _success;
        }

        /// <summary>
        /// Finds a protocol and gives back the protocol class
        /// </summary>
        /// <param name="id">ID of the protocol</param>
        /// <returns>T835MeasProtocol</returns>
        public T835MeasProtocol FindProtocol(String id)
        {
            // Searches the points in list order and returns the first protocol with this ID, or
            // null.
            T835MeasProtocol _subItem = null;
            foreach (T835MeasPoint measPoint in this.MeasurePoints)
            {
                _subItem = measPoint.FindProtocol(id);
                if (_subItem != null)
                {
                    break;
                }
            }
            return _subItem;
        }
		
		
}
}
