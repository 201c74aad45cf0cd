/*
 * Holds one page task's display name, image, index, enabled flag and activation callback; the
 * constructor sets every value once, and each is exposed read-only.
 */
using System;
using System.Windows.Media;


namespace Obbera.Application.MainWindow
{
	/// <summary>
	/// As a struct, default(PageTask) has a null name, image and callback, index 0 and IsEnabled
	/// false.
	/// </summary>
	public struct PageTask
	{
		private readonly string _name;
		private readonly ImageSource _bitMap;
		private readonly int _index;
		private readonly bool _isEnabled;
		private readonly Action<object> _activationCall;

		public PageTask(string name, ImageSource bitMap, int index, bool isEnabled, Action<object> activationCall)
		{
			_name = name;
			_bitMap = bitMap;
			_index = index;
			_isEnabled = isEnabled;
			_activationCall = activationCall;
		}

		public Action<object> ActivationCall
		{
			get { return _activationCall; }
		}

		public int Index
		{
			get { return _index; }
		}

		public bool IsEnabled
		{
			get { return _isEnabled; }
		}

		public ImageSource BitMap
		{
			get { return _bitMap; }
		}

		public string Name
		{
			get { return _name; }
		}
	}
}
