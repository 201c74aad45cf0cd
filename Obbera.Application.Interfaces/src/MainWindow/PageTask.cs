/*
 * Immutable value holding one page task's name, image, index, enabled flag and an activation
 * callback taking an object argument; every field is readonly and set only by the constructor.
 */
using System;
using System.Windows.Media;
namespace Obbera.Application.MainWindow
{
	public struct PageTask{
		public PageTask(string name, ImageSource bitMap, int index, bool isEnabled, Action<object> activationCall){
			this._name = name;
			this._bitMap = bitMap;
			this._index = index;
			this._isEnabled = isEnabled;
			this._activationCall = activationCall;
		}

		/// <summary>
		/// Null for a default PageTask, since the constructor never runs then.
		/// </summary>
		public Action<object> ActivationCall {
			get{ return _activationCall; }
			}
		public int Index {
			get{ return _index; }
			}
		public bool IsEnabled {
			get{ return _isEnabled; }
			}
		public ImageSource BitMap {
			get{ return _bitMap; }
			}
		public string Name {
			get{ return _name; }
			}
		private readonly string _name;
		private readonly ImageSource _bitMap;
		private readonly int _index;
		private readonly bool _isEnabled;
		private readonly Action<object> _activationCall;
		}
	}
