/*
 * Managed wrappers over native file pointers and the data blocks loaded for them. WMmFileInfoEntry
 * describes one file entry and, through ManagedType, maps its numeric file type to the wrapper
 * class to use. WMmFile owns an _MM_FILE pointer, and each subclass owns a further native block. A
 * subclass's _Cleanup frees that block before the file is closed, either by chaining to
 * base._Cleanup or, in the protocol classes, by closing m_hFile itself. Data properties return new
 * structure wrappers around pointers from Module1.CopyOf and write back through Module1.CopyInto.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	public class WMmFileInfoEntry
	{
		protected String m_szPath;
		protected String m_szLongName;
		protected ushort m_wFileType;

		/// <summary>
		/// path is read as a null-terminated 8-bit string and longName as a null-terminated UTF-16
		/// string. Both become managed strings at once, so the native buffers need not outlive the
		/// constructor.
		/// </summary>
		unsafe public WMmFileInfoEntry( ushort fileType, sbyte* path, char* longName)
		{
			m_szPath = new string( path );
			m_szLongName = new string( longName );
			m_wFileType = fileType;
		}

		public ushort FileType
		{
			get{ return m_wFileType; }
		}

		/// <summary>
		/// Maps m_wFileType to a wrapper class; for example 0x8004 gives WMmPoint and 0x11 gives
		/// WMmFileProtocolRLT2. Any code not in the switch, including 0, falls back to WMmFile.
		/// </summary>
		public Type ManagedType
		{
			get
			{
				switch( m_wFileType )
				{
					case 0x8000 : return typeof(WMmFolder);

					case 0x02 : return typeof(WMmFileProtocol);
					case 0x06 : return typeof(WMmFileProtocolRLT);
					case 0x07 : return typeof(WMmFileProtocolTURB);
					case 0x11 : return typeof(WMmFileProtocolRLT2);

					case 0x8001 : return typeof(WMmProg);
					case 0x8003 : return typeof(WMmLocation);
					case 0x8004 : return typeof(WMmPoint);

					case 0x8005 : return typeof(WMmProgRlt);
					case 0x8008 : return typeof(WMmProgTurb);

					case 0x8010 : return typeof(WMmProgRlt2);
				};
				return typeof(WMmFile);
			}
		}

		public string Filepath
		{
			get { return string.Copy(m_szPath); }
		}

		public string LongName
		{
			get { return string.Copy(m_szLongName); }
		}
	};


	public partial class WMmFile : IDisposable
	{
		/// <summary>
		/// Native file pointer owned by this wrapper; null once Close or _Cleanup has run.
		/// </summary>
		protected unsafe void* m_hFile;

		/// <summary>
		/// Takes ownership of h: Close, Dispose or the finalizer will close it, so the caller
		/// should not close it separately.
		/// </summary>
		public unsafe WMmFile( void * h )
		{
			m_hFile = h;
		}

		~WMmFile()
		{
			_Cleanup();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if( disposing )
				_Cleanup();
			else
			{
				this._Cleanup();
			}
		}

		/// <summary>
		/// Returns 0 without a native call when the file is already closed. Otherwise it returns
		/// MM_Close's result and nulls the pointer, so later Close, Dispose or finalizer calls do
		/// nothing.
		/// </summary>
		public unsafe int Close()
		{
			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null == file ) return 0;
			int result = Module1.MM_Close( file );
			m_hFile = null;
			return result;
		}
		public unsafe int AttrIDFormat()
		{
			// Passes m_hFile on even when it is null; unlike Close, nothing checks it here.
			return( Module1.MM_AttrIDFormat( (_MM_FILE*)m_hFile ) );
		}

		/// <summary>
		/// Hands out the raw pointer without giving up ownership: the wrapper still closes it on
		/// Close or cleanup, after which the pointer must not be used.
		/// </summary>
		public unsafe void * _GetHandle()
		{
			return m_hFile;
		}

		/// <summary>
		/// The point, location and program classes free their own block first and then chain here,
		/// so the file is closed last. The protocol classes close m_hFile themselves instead.
		/// </summary>
		protected virtual unsafe void _Cleanup()
		{
			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null != file )
			{
				Module1.MM_Close( file );
				m_hFile = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	};


	/* point */
	public class WMmPoint : WMmFolder
	{
		/// <summary>
		/// The getter wraps the pointer from Module1.CopyOf in a new _WMEASPOINTDATA that the
		/// caller should dispose. The setter gives value's block to Module1.CopyInto with this
		/// object's block as target, and value keeps its own pointer.
		/// </summary>
		public unsafe _WMEASPOINTDATA PointData { get{ return new _WMEASPOINTDATA { _m_pData = Module1.CopyOf((_MEASPOINTDATA*)_m_pData) }; } set { Module1.CopyInto((_MEASPOINTDATA*)_m_pData, value._m_pData); } }

		/// <summary>
		/// Deletes the point block and nulls _m_pData before chaining, so base cleanup never meets
		/// a freed pointer.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_MEASPOINTDATA* data = (_MEASPOINTDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}
	};

	/* location */
	public class WMmLocation : WMmFolder
	{
		/// <summary>
		/// Same read and write pattern as WMmPoint.PointData, applied to a _MEASLOCATIONDATA block.
		/// </summary>
		public unsafe _WMEASLOCATIONDATA LocationData { get { return new _WMEASLOCATIONDATA { _m_pData = Module1.CopyOf((_MEASLOCATIONDATA*)_m_pData) }; } set { Module1.CopyInto((_MEASLOCATIONDATA*)_m_pData, value._m_pData); } }

		protected override unsafe void _Cleanup()
		{
			_MEASLOCATIONDATA* data = (_MEASLOCATIONDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}
	};


	/* program base */
	public class WMmProgBase : WMmFolder
	{
		/// <summary>
		/// Empty hook; WMmProgTurb overrides it, also with an empty body.
		/// </summary>
		protected virtual void _Init()
		{
		}
	};

	/* program */
	public class WMmProg : WMmProgBase
	{
		public unsafe _WMEASPROGDATA ProgData 
		{ 
			get{ return new _WMEASPROGDATA { _m_pData = Module1.CopyOf((_MEASPROGDATA*)_m_pData) }; }
			set { Module1.CopyInto((_MEASPROGDATA*)_m_pData, value._m_pData); }
		}

		/// <summary>
		/// Deletes the program block and nulls it before chaining, which lets WMmProgPmv free the
		/// same pointer first without a double delete here.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_MEASPROGDATA* data = (_MEASPROGDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}	
	};

	/* program turbulence */
	public class WMmProgTurb : WMmProgBase
	{
		protected override void _Init()
		{
		}

		/// <summary>
		/// Frees nothing of its own and only chains to base._Cleanup.
		/// </summary>
		protected override void _Cleanup()
		{
			base._Cleanup();
		}
	};

	/* program duct */
	public class WMmProgRlt : WMmProgBase
	{
		/// <summary>
		/// Here _m_pData is read as a _MEASNETWORKDATA block, while WMmProgRlt2 reads it as
		/// _MEASRLTDATA.
		/// </summary>
		public unsafe _WMEASNETWORKDATA RltData 
		{ 
			get { return new _WMEASNETWORKDATA { _m_pData = Module1.CopyOf((_MEASNETWORKDATA*)_m_pData) }; }
			set { Module1.CopyInto((_MEASNETWORKDATA*)_m_pData, value._m_pData); }
		}

		protected override unsafe void _Cleanup()
		{
			_MEASNETWORKDATA* data = (_MEASNETWORKDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}	
	};


	/* file protocol base */
	public partial class WMmFileProtocolBase : WMmFile
	{
		/// <summary>
		/// Native protocol block for this file; each subclass casts it to its own layout, and
		/// cleanup frees it before the file is closed.
		/// </summary>
		protected unsafe void* _m_pData;

		protected override unsafe void _Cleanup()
		{
			_FileProtocolData* data = (_FileProtocolData*)_m_pData;
			if( null != data )
			{
				// A nonzero uint at byte offset 3781 goes to Module1.lj and is zeroed before the
				// block that holds it is deleted.
				uint handle = (*((uint*)((byte*)data + 3781)));
				if( 0 != handle )
				{
					Module1.lj( handle );
					*((uint*)((byte*)data + 3781)) = 0;
				};

				Module1.delete( data );
				_m_pData = null;
			};

			// Closes the file the same way WMmFile._Cleanup does, instead of calling
			// base._Cleanup.
			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null != file )
			{
				Module1.MM_Close( file );
				m_hFile = null;
			};
		}
	};

	/* file protocol */
	public partial class WMmFileProtocol : WMmFileProtocolBase
	{
		/// <summary>
		/// Row count is the block's first int and column count its second (byte offset 4). Both are
		/// 0 with no block, and a negative int comes back as a large uint.
		/// </summary>
		public unsafe uint NumRows { get { int res = 0; _FileProtocolData* p = (_FileProtocolData*)_m_pData; if( null!=p ) res = *((int*)p); return (uint)res; } }
		public unsafe uint NumCols { get { int res = 0; _FileProtocolData* p = (_FileProtocolData*)_m_pData; if( null!=p ) res = *((int*)p+1); return (uint)res; } }
		public unsafe _WMEASPROTOCOLHEADER ProtocolInformation { get { return new _WMEASPROTOCOLHEADER { _m_pData = Module1.CopyOf((_MEASPROTOCOLHEADER*)_m_pData) }; } }

		/// <summary>
		/// Entries are 111 bytes apart, and the uint cast turns negative indexes into huge values,
		/// so only 0 to 24 pass. Entry i's alias is a null-terminated 8-bit string at 710 + 111*i;
		/// for example, i = 2 reads from byte 932.
		/// </summary>
		unsafe public string get_AliasSet(int i)
		{
						if( (uint)i > 24 ) return "";
						_FileProtocolData* pData = (_FileProtocolData*)_m_pData;
						if( null == pData ) return "";
						return new string( (sbyte*)(pData) + 111*i + 710 );
		}


		/// <summary>
		/// Reads the ushort at 724 + 111*i, 14 bytes past the same entry's alias; returns 0 for a
		/// bad index or no block.
		/// </summary>
		unsafe public ushort get_Unit( int i )
		{
			if( (uint)i > 24 ) return 0;
			_FileProtocolData* pData = (_FileProtocolData*)_m_pData;
			if( null == pData ) return 0;
			return *( (ushort*)((byte*)pData + 111*i + 724) );
		}

		/// <summary>
		/// Reads the int at 702 + 111*i, 8 bytes before the alias, as a uint; returns 0 for a bad
		/// index or no block.
		/// </summary>
		unsafe public uint get_ProbeSerial( int i )
		{
			if( (uint)i > 24 ) return 0;
			_FileProtocolData* pData = (_FileProtocolData*)_m_pData;
			if( null == pData ) return 0;
			return (uint)*( (int*)((byte*)pData + 111*i + 702) );
		}

		public unsafe string MeasLocName
		{
			get
			{
			 // The three names are null-terminated UTF-16 strings at byte offsets 16, 50 and 84,
			 // 34 bytes apart; each is empty with no block.
			 _FileProtocolData* pData = (_FileProtocolData*)_m_pData;
			 if( null == pData ) return "";
			 return new string( (char*)((byte*)pData + 16) );
			}
		}

		public unsafe string MeasPtName
		{
			get
			{
			 _FileProtocolData* pData = (_FileProtocolData*)_m_pData;
			 if( null == pData ) return "";
			 return new string( (char*)((byte*)pData + 50));
			}
		}

		public unsafe string MeasProgName
		{
			get
			{
			 _FileProtocolData* pData = (_FileProtocolData*)_m_pData;
			 if( null == pData ) return "";
			 return new string( (char*)((byte*)pData + 84));
			}
		}

	};

	/* file protocol rld */
	public class WMmFileProtocolRLT : WMmFileProtocolBase
	{
		/// <summary>
		/// Row count is the first int of the RLT layout; NumCols below is always 1.
		/// </summary>
		public unsafe uint NumRows 
		{
			get
			{
				int res = 0;
				_RLTFileProtocolData* pData = (_RLTFileProtocolData*)_m_pData;
				if(pData != null)
				 res = *((int*)pData);
				return (uint)res;
			}
		}

		public uint NumCols
		{
			get
			{
				return 1;
			}
		}

		public unsafe _WMEASNETWORKPROTOCOLDATA ProtocolInformation { get { return new _WMEASNETWORKPROTOCOLDATA { _m_pData = Module1.CopyOf((_MEASNETWORKPROTOCOLDATA*)_m_pData) }; } }

		/// <summary>
		/// Same teardown as the base class, but this layout keeps its handle at byte offset 2487.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_RLTFileProtocolData* data = (_RLTFileProtocolData*)_m_pData;
			if( null != data )
			{
				uint handle = (*((uint*)((byte*)data + 2487)));
				if( 0 != handle )
				{
					Module1.lj( handle );
					*((uint*)((byte*)data + 2487)) = 0;
				};

				Module1.delete( data );
				_m_pData = null;
			};

			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null != file )
			{
				Module1.MM_Close( file );
				m_hFile = null;
			}
		}
	};

	/* file protocol tubulence */
	public partial class WMmFileProtocolTURB : WMmFileProtocolBase
	{
		public unsafe _WMEASURINGTURBULENCEPROTOCOLDATA ProtocolInformation { get{ return new _WMEASURINGTURBULENCEPROTOCOLDATA { _m_pData = Module1.CopyOf((_MEASURINGTURBULENCEPROTOCOLDATA*)_m_pData) }; } }
		public uint NumCols { get{ return 2; } }

		/// <summary>
		/// Same teardown with the handle at byte offset 871 of the turbulence layout.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_TURBFileProtocolData* data = (_TURBFileProtocolData*)_m_pData;
			if( null != data )
			{
				uint handle = (*((uint*)((byte*)data + 871)));
				if( 0 != handle )
				{
					Module1.lj( handle );
					*((uint*)((byte*)data + 871)) = 0;
				};

				Module1.delete( data );
				_m_pData = null;
			};

			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null != file )
			{
				Module1.MM_Close( file );
				m_hFile = null;
			}
		}
	};

	/* measure wbgt */
	public class WMmProgWbgt : WMmFileProtocolBase
	{
		public unsafe _WMEASWBGTDATA WbgtData 
		{ 
			get{ return new _WMEASWBGTDATA { _m_pData = Module1.CopyOf((_MEASWBGTDATA*)_m_pData) }; }
			set { Module1.CopyInto((_MEASWBGTDATA*)_m_pData, value._m_pData); }
		}

		protected unsafe void* _m_pExtraData;

		/// <summary>
		/// Frees the block as _MEASWBGTDATA and nulls it, so the base cleanup finds no protocol
		/// block and only closes the file.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_MEASWBGTDATA* data = (_MEASWBGTDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}	
	};

	/* file protocol pmv */
	public class WMmFileProtocolPMV : WMmFileProtocol
	{
		/// <summary>
		/// Second native block, apart from the inherited _m_pData, read by PMVProtocolInformation
		/// and freed by this class's cleanup.
		/// </summary>
		protected unsafe void* _m_pPmvData;

		public unsafe _WMEASPMVPROTOCOLDATA PMVProtocolInformation { get { return new _WMEASPMVPROTOCOLDATA { _m_pData = Module1.CopyOf((_MEASPMVPROTOCOLDATA*)_m_pPmvData) }; } }

		/// <summary>
		/// Releases the handle at byte offset 22 of this block and deletes the block. It then
		/// chains to WMmFileProtocolBase._Cleanup, since WMmFileProtocol has no override, which
		/// frees _m_pData and closes the file.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_PMVFileProtocolData* data = (_PMVFileProtocolData*)_m_pPmvData;
			if( null != data )
			{
				uint handle = (*((uint*)((byte*)data + 22)));
				if( 0 != handle )
				{
					Module1.lj( handle );
					*((uint*)((byte*)data + 22)) = 0;
				}

				Module1.delete( data );
				_m_pPmvData = null;
			}

			base._Cleanup();
		}

	};

	public class WMmProgPmv : WMmProg
	{
		public unsafe _WMEASPMVDATA PmvData 
		{ 
			get { return new _WMEASPMVDATA { _m_pData = Module1.CopyOf((_MEASPMVDATA*)_m_pData) }; }
			set { Module1.CopyInto((_MEASPMVDATA*)_m_pData, value._m_pData); }
		}
		 
		/// <summary>
		/// Deletes the block as _MEASPMVDATA and nulls it, so WMmProg._Cleanup finds _m_pData null
		/// and only chains on.
		/// </summary>
		protected override unsafe void _Cleanup()
		{
			_MEASPMVDATA* data = (_MEASPMVDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}	
	};

	/* MmProgRlt2 */
	public class WMmProgRlt2 : WMmProgBase
	{
		public unsafe _WMEASRLTDATA RltData 
		{ 
			get { return new _WMEASRLTDATA { _m_pData = Module1.CopyOf((_MEASRLTDATA*)_m_pData) }; }
			set { Module1.CopyInto((_MEASRLTDATA*)_m_pData, value._m_pData); }
		}

		protected override unsafe void _Cleanup()
		{
			_MEASRLTDATA* data = (_MEASRLTDATA*)_m_pData;
			if( null != data )
			{
				Module1.delete( data );
				_m_pData = null;
			}

			base._Cleanup();
		}	
	};

	public class WMmFileProtocolRLT2 : WMmFileProtocolBase
	{
		public unsafe _WMEASRLTPROTOCOLDATA ProtocolInformation { get { return new _WMEASRLTPROTOCOLDATA { _m_pData = Module1.CopyOf((_MEASRLTPROTOCOLDATA*)_m_pData) }; } }

		protected override unsafe void _Cleanup()
		{
			_RLT2FileProtocolData* data = (_RLT2FileProtocolData*)_m_pData;
			if( null != data )
			{
				// The index counts uints, not bytes: slot 1566 is byte offset 6264.
				uint handle = (*((uint*)(data) + 1566));
				if( 0 != handle )
				{
					Module1.lj( handle );
					*((uint*)(data)+1566) = 0;
				};

				Module1.delete( data );
				_m_pData = null;
			};

			_MM_FILE* file = (_MM_FILE*)m_hFile;
			if( null != file )
			{
				Module1.MM_Close( file );
				m_hFile = null;
			}
		}
	};
}
