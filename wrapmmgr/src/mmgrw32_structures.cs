/*
 * Managed wrappers that each own one native structure through the public _m_pData field, which
 * creators set, for example the data properties wrapping Module1.CopyOf results. Dispose and the
 * finalizer both give the block to Module1.delete and null the pointer, and Dispose suppresses
 * finalization, so each block is deleted once. Accessors read fixed byte offsets of the block and
 * return empty strings or zero when no block is attached.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace wrapmmgr   
{
	public partial class _WMEASWBGTDATA: IDisposable
	{
		/// <summary>
		/// Whoever assigns this field hands the block to the wrapper, which deletes it on Dispose
		/// or finalization.
		/// </summary>
		public unsafe void* _m_pData;
		
		/// <summary>
		/// Deletes only when a block is present and always nulls the pointer, so a second call does
		/// nothing.
		/// </summary>
		protected unsafe void  Cleanup()
		{
			  _MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;	
		}

		~_WMEASWBGTDATA()
		{
			Cleanup();
		}
	
		/// <summary>
		/// Both branches delete the block and null the pointer: the true branch inline, the false
		/// branch through Cleanup.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
  			  _MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;		  
			}
			else
			{
				Cleanup();
			}
		}
		
		public unsafe void Dispose()
		{      
			Dispose(true);
            // Keeps the finalizer from calling Cleanup on a wrapper that has already been
            // disposed.
            GC.SuppressFinalize(this);
        }

		public unsafe string ucszAliasProbe1
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                // Probe aliases are null-terminated UTF-16 strings at byte offsets 49, 76, 103,
                // 130 and 157, 27 bytes apart; this one reads from 49.
                return new string((char*)((byte*)pTemp + 49));
            }
			
		}

		public unsafe string ucszAliasProbe2
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 76));
            }
			
		}

		public unsafe string ucszAliasProbe3
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 103));
            }
			
		}

		public unsafe string ucszAliasProbe4
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 130));
            }
			
		}

		public unsafe string ucszAliasProbe5
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 157));
            }
			
		}

		public unsafe string ucszMeasLocName
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                // The name fields sit at offsets 175, 209 and 243, 34 bytes apart, and are also
                // UTF-16 and empty with no block.
                return new string((char*)((byte*)pTemp + 175));
            }
			
		}

		public unsafe string ucszMeasWBGTName
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 209));
            }
			
		}

		public unsafe string ucszMeasPtName
		{
            get 
			{	
				_MEASWBGTDATA* pTemp = (_MEASWBGTDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 243));
            }
			
		}

		
	}

	/// <summary>
	/// Same owning pattern around a _TPSENSITIVITY block.
	/// </summary>
	public class _WTPSENSITIVITY: IDisposable
	{
		public unsafe void* _m_pData;
		
		protected unsafe void  Cleanup()
		{
			  _TPSENSITIVITY* pTemp = (_TPSENSITIVITY*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;	
		}

		~_WTPSENSITIVITY()
		{
			Cleanup();
		}
	
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
  			  _TPSENSITIVITY* pTemp = (_TPSENSITIVITY*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;		  
			}
			else
			{
				Cleanup();
			}
		}
		
		public unsafe void Dispose()
		{      
			Dispose(true);
            GC.SuppressFinalize(this);
        }

		/// <summary>
		/// Maps to the ushort at the start of the block; the getter returns 0 and the setter does
		/// nothing when no block is attached.
		/// </summary>
		public unsafe ushort wSensitivity
		{
            get 
			{	
				_TPSENSITIVITY* ppTemp;
				ushort val = 0; 
				ppTemp = (_TPSENSITIVITY*)_m_pData;
				if(ppTemp != null)
				{
                   	val = *((ushort*)ppTemp + 0); 
				}
				return val;
				
            }
            set 
			{
				_TPSENSITIVITY* pTemp = (_TPSENSITIVITY*)_m_pData;
				if(pTemp != null)
				{
					*((ushort*)pTemp + 0) = value;
				}
            }
		}

		
	}

	/// <summary>
	/// Same owning pattern around a _MEASAWWDATA block.
	/// </summary>
	public class _WMEASAWWDATA: IDisposable
	{
		public unsafe void* _m_pData;
		
		protected unsafe void  Cleanup()
		{
			  _MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;	
		}

		~_WMEASAWWDATA()
		{
			Cleanup();
		}
	
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
  			  _MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;		  
			}
			else
			{
				Cleanup();
			}
		}
		
		public unsafe void Dispose()
		{      
			Dispose(true);
            GC.SuppressFinalize(this);
        }

		public unsafe string ucszAliasProbe1
		{
            get 
			{	
				_MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                // The aliases share the offsets 49 and 76 used by _WMEASWBGTDATA, but the names
                // here begin earlier, at 94, 128 and 162.
                return new string((char*)((byte*)pTemp + 49));
            }
			
		}

		public unsafe string ucszAliasProbe2
		{
            get 
			{	
				_MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 76));
            }
			
		}

		public unsafe string ucszMeasLocName
		{
            get 
			{	
				_MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 94));
            }
			
		}

		public unsafe string ucszMeasAWWName
		{
            get 
			{	
				_MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 128));
            }
			
		}

		public unsafe string ucszMeasPtName
		{
            get 
			{	
				_MEASAWWDATA* pTemp = (_MEASAWWDATA*)_m_pData;
				if(pTemp == null)
				{
					return "";
				}
                return new string((char*)((byte*)pTemp + 162));
            }
			
		}

		
	}

	public partial class _WMEASRLTDATA: IDisposable
	{
		/// <summary>
		/// Owns a _MEASRLTDATA block, such as the one WMmProgRlt2.RltData returns; Dispose or the
		/// finalizer deletes it once.
		/// </summary>
		public unsafe void* _m_pData;
		
		protected unsafe void  Cleanup()
		{
			  _MEASRLTDATA* pTemp = (_MEASRLTDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;	
		}

		~_WMEASRLTDATA()
		{
			Cleanup();
		}
	
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
  			  _MEASRLTDATA* pTemp = (_MEASRLTDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;		  
			}
			else
			{
				Cleanup();
			}
		}
		
		public unsafe void Dispose()
		{      
			Dispose(true);
            GC.SuppressFinalize(this);
        }
		
	}

	public partial class _WMEASRLTPROTOCOLDATA: IDisposable
	{
		/// <summary>
		/// Owns a _MEASRLTPROTOCOLDATA block, such as the one
		/// WMmFileProtocolRLT2.ProtocolInformation returns, and follows the same delete-once
		/// disposal.
		/// </summary>
		public unsafe void* _m_pData;
		
		protected unsafe void  Cleanup()
		{
			  _MEASRLTPROTOCOLDATA* pTemp = (_MEASRLTPROTOCOLDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;	
		}

		~_WMEASRLTPROTOCOLDATA()
		{
			Cleanup();
		}
	
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
  			  _MEASRLTPROTOCOLDATA* pTemp = (_MEASRLTPROTOCOLDATA*)_m_pData;
			  if(pTemp != null)
				Module1.delete((void*)pTemp);			
			_m_pData = null;		  
			}
			else
			{
				Cleanup();
			}
		}
		
		public unsafe void Dispose()
		{      
			Dispose(true);
            GC.SuppressFinalize(this);
        }
		
	}

}
