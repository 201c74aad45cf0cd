/*
 * Managed views over native data blocks, and two fixed byte templates. TurFile and WbgFile each
 * build a constant byte array in their constructor and hand it out through GetFileContent until
 * Dispose drops it. Each _W class holds one raw pointer in its public _m_pData and reads or writes
 * fields at fixed byte offsets from it; with a null pointer the getters return zero or an empty
 * string and the setters do nothing. Whoever stores a block in _m_pData passes on its ownership,
 * because Dispose frees it with Module1.delete and then nulls the pointer. Wt480dev creates
 * wrappers of this kind by assigning a Module1.Alloc block to _m_pData.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;


namespace wrapmmgr
{
	/// <summary>
	/// Holds a fixed 68-byte template built in the constructor; nothing is read from disk.
	/// </summary>
	public class TurFile : IDisposable
	{
		/// <summary>
		/// The template; it is null once the object is disposed, and GetFileContent then returns
		/// null.
		/// </summary>
		private byte[] FileContent;

		public TurFile()
		{
			// A new array starts all zero, so the writes of 0 below leave those bytes unchanged
			// and only the non-zero writes shape the template.
			byte[] content = new byte[68];
			content[0] = 21;
			content[1] = 45;
			content[2] = 8;
			content[3] = 128;
			content[4] = 0;
			content[5] = 84;
			content[6] = 0;
			content[7] = 117;
			content[8] = 0;
			content[9] = 114;
			content[10] = 0;
			content[11] = 98;
			content[12] = 0;
			content[13] = 117;
			content[14] = 0;
			content[15] = 108;
			content[16] = 0;
			content[17] = 101;
			content[18] = 0;
			content[19] = 110;
			content[20] = 0;
			content[21] = 122;
			content[22] = 0;
			content[23] = 103;
			content[24] = 0;
			content[25] = 114;
			content[26] = 0;
			content[27] = 97;
			content[28] = 0;
			content[29] = 100;
			content[30] = 0;
			content[31] = 109;
			content[32] = 0;
			content[33] = 101;
			content[34] = 0;
			content[35] = 115;
			content[36] = 0;
			content[37] = 0;
			content[38] = 0;
			content[39] = 0;
			// Bytes 40 to 61 hold the same values that WbgFile writes at the same indices.
			content[40] = 16;
			content[41] = 0;
			content[42] = 0;
			content[43] = 0;
			content[44] = 0;
			content[45] = 0;
			content[46] = 0;
			content[47] = 0;
			content[48] = 0;
			content[49] = 56;
			content[50] = 212;
			content[51] = 235;
			content[52] = 1;
			content[53] = 0;
			content[54] = 6;
			content[55] = 0;
			content[56] = 0;
			content[57] = 16;
			content[58] = 0;
			content[59] = 0;
			content[60] = 0;
			content[61] = 0;
			content[62] = 0;
			content[63] = 0;
			// The template ends with 255, 255, 0, 0, as WbgFile's does.
			content[64] = 255;
			content[65] = 255;
			content[66] = 0;
			content[67] = 0;
			this.FileContent = content;
		}

		/// <summary>
		/// Drops the array in the same way Dispose does.
		/// </summary>
		private void DestroyContent()
		{
			this.FileContent = null;
		}

		private void FinalizeContent()
		{
			this.FileContent = null;
		}

		/// <summary>
		/// Returns the array itself, not a copy, so a caller that writes into it changes this
		/// object's template.
		/// </summary>
		public byte[] GetFileContent()
		{
			return this.FileContent;
		}

		/// <summary>
		/// Both branches drop the array, so the argument changes nothing; this class holds no
		/// native memory.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.FileContent = null;
				return;
			}
			this.FileContent = null;
		}

		/// <summary>
		/// Clears the content and tells the GC not to finalize; calling it again is harmless
		/// because the field is only set to null.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Same pattern as TurFile, with a 351-byte template.
	/// </summary>
	public class WbgFile : IDisposable
	{
		private byte[] FileContent;

		public WbgFile()
		{
			// From index 232 through 346 every byte stays zero; only indices 347 to 350 are
			// written again at the end.
			byte[] content = new byte[351];
			content[0] = 8;
			content[1] = 114;
			content[2] = 11;
			content[3] = 128;
			content[4] = 0;
			content[5] = 87;
			content[6] = 0;
			content[7] = 66;
			content[8] = 0;
			content[9] = 71;
			content[10] = 0;
			content[11] = 84;
			content[12] = 0;
			content[13] = 32;
			content[14] = 0;
			content[15] = 109;
			content[16] = 0;
			content[17] = 101;
			content[18] = 0;
			content[19] = 97;
			content[20] = 0;
			content[21] = 115;
			content[22] = 0;
			content[23] = 117;
			content[24] = 0;
			content[25] = 114;
			content[26] = 0;
			content[27] = 101;
			content[28] = 0;
			content[29] = 32;
			content[30] = 0;
			content[31] = 48;
			content[32] = 0;
			content[33] = 48;
			content[34] = 0;
			content[35] = 49;
			content[36] = 0;
			content[37] = 0;
			content[38] = 0;
			content[39] = 0;
			content[40] = 16;
			content[41] = 0;
			content[42] = 0;
			content[43] = 0;
			content[44] = 0;
			content[45] = 0;
			content[46] = 0;
			content[47] = 0;
			content[48] = 0;
			content[49] = 56;
			content[50] = 212;
			content[51] = 235;
			content[52] = 1;
			content[53] = 0;
			content[54] = 6;
			content[55] = 0;
			content[56] = 0;
			content[57] = 16;
			content[58] = 0;
			content[59] = 0;
			content[60] = 0;
			content[61] = 0;
			content[62] = 223;
			content[63] = 159;
			content[64] = 140;
			content[65] = 96;
			content[66] = 21;
			content[67] = 1;
			content[68] = 0;
			content[69] = 0;
			content[70] = 0;
			content[71] = 0;
			content[72] = 1;
			content[73] = 0;
			content[74] = 0;
			content[75] = 0;
			content[76] = 0;
			content[77] = 0;
			content[78] = 0;
			content[79] = 0;
			content[80] = 2;
			content[81] = 0;
			content[82] = 0;
			content[83] = 0;
			content[84] = 0;
			content[85] = 2;
			content[86] = 220;
			content[87] = 151;
			content[88] = 42;
			content[89] = 129;
			content[90] = 205;
			content[91] = 1;
			content[92] = 0;
			content[93] = 106;
			content[94] = 160;
			content[95] = 249;
			content[96] = 50;
			content[97] = 129;
			content[98] = 205;
			content[99] = 1;
			content[100] = 60;
			content[101] = 0;
			content[102] = 0;
			content[103] = 0;
			content[104] = 100;
			content[105] = 0;
			content[106] = 0;
			content[107] = 0;
			content[108] = 0;
			content[109] = 0;
			content[110] = 1;
			content[111] = 0;
			content[112] = 129;
			content[113] = 123;
			content[114] = 0;
			content[115] = 0;
			content[116] = 0;
			content[117] = 73;
			content[118] = 0;
			content[119] = 110;
			content[120] = 0;
			content[121] = 116;
			content[122] = 0;
			content[123] = 0;
			content[124] = 0;
			content[125] = 0;
			content[126] = 0;
			content[127] = 0;
			content[128] = 0;
			content[129] = 0;
			content[130] = 0;
			content[131] = 0;
			content[132] = 0;
			content[133] = 0;
			content[134] = 0;
			content[135] = 0;
			content[136] = 0;
			content[137] = 1;
			content[138] = 0;
			content[139] = 0;
			content[140] = 146;
			content[141] = 154;
			content[142] = 152;
			content[143] = 0;
			content[144] = 45;
			content[145] = 0;
			content[146] = 48;
			content[147] = 0;
			content[148] = 52;
			content[149] = 0;
			content[150] = 50;
			content[151] = 0;
			content[152] = 0;
			content[153] = 0;
			content[154] = 0;
			content[155] = 0;
			content[156] = 0;
			content[157] = 0;
			content[158] = 0;
			content[159] = 0;
			content[160] = 0;
			content[161] = 0;
			content[162] = 0;
			content[163] = 0;
			content[164] = 1;
			content[165] = 0;
			content[166] = 0;
			content[167] = 144;
			content[168] = 154;
			content[169] = 152;
			content[170] = 0;
			content[171] = 45;
			content[172] = 0;
			content[173] = 48;
			content[174] = 0;
			content[175] = 52;
			content[176] = 0;
			content[177] = 48;
			content[178] = 0;
			content[179] = 0;
			content[180] = 0;
			content[181] = 0;
			content[182] = 0;
			content[183] = 0;
			content[184] = 0;
			content[185] = 0;
			content[186] = 0;
			content[187] = 0;
			content[188] = 0;
			content[189] = 0;
			content[190] = 208;
			content[191] = 1;
			content[192] = 2;
			content[193] = 1;
			content[194] = 255;
			content[195] = 255;
			content[196] = 0;
			content[197] = 0;
			content[198] = 116;
			content[199] = 0;
			content[200] = 52;
			content[201] = 0;
			content[202] = 56;
			content[203] = 0;
			content[204] = 48;
			content[205] = 0;
			content[206] = 0;
			content[207] = 0;
			content[208] = 0;
			content[209] = 0;
			content[210] = 0;
			content[211] = 0;
			content[212] = 0;
			content[213] = 0;
			content[214] = 0;
			content[215] = 0;
			content[216] = 0;
			content[217] = 209;
			content[218] = 1;
			content[219] = 2;
			content[220] = 1;
			content[221] = 255;
			content[222] = 255;
			content[223] = 0;
			content[224] = 0;
			content[225] = 116;
			content[226] = 0;
			content[227] = 52;
			content[228] = 0;
			content[229] = 56;
			content[230] = 0;
			content[231] = 48;
			content[232] = 0;
			content[233] = 0;
			content[234] = 0;
			content[235] = 0;
			content[236] = 0;
			content[237] = 0;
			content[238] = 0;
			content[239] = 0;
			content[240] = 0;
			content[241] = 0;
			content[242] = 0;
			content[243] = 0;
			content[244] = 0;
			content[245] = 0;
			content[246] = 0;
			content[247] = 0;
			content[248] = 0;
			content[249] = 0;
			content[250] = 0;
			content[251] = 0;
			content[252] = 0;
			content[253] = 0;
			content[254] = 0;
			content[255] = 0;
			content[256] = 0;
			content[257] = 0;
			content[258] = 0;
			content[259] = 0;
			content[260] = 0;
			content[261] = 0;
			content[262] = 0;
			content[263] = 0;
			content[264] = 0;
			content[265] = 0;
			content[266] = 0;
			content[267] = 0;
			content[268] = 0;
			content[269] = 0;
			content[270] = 0;
			content[271] = 0;
			content[272] = 0;
			content[273] = 0;
			content[274] = 0;
			content[275] = 0;
			content[276] = 0;
			content[277] = 0;
			content[278] = 0;
			content[279] = 0;
			content[280] = 0;
			content[281] = 0;
			content[282] = 0;
			content[283] = 0;
			content[284] = 0;
			content[285] = 0;
			content[286] = 0;
			content[287] = 0;
			content[288] = 0;
			content[289] = 0;
			content[290] = 0;
			content[291] = 0;
			content[292] = 0;
			content[293] = 0;
			content[294] = 0;
			content[295] = 0;
			content[296] = 0;
			content[297] = 0;
			content[298] = 0;
			content[299] = 0;
			content[300] = 0;
			content[301] = 0;
			content[302] = 0;
			content[303] = 0;
			content[304] = 0;
			content[305] = 0;
			content[306] = 0;
			content[307] = 0;
			content[308] = 0;
			content[309] = 0;
			content[310] = 0;
			content[311] = 0;
			content[312] = 0;
			content[313] = 0;
			content[314] = 0;
			content[315] = 0;
			content[316] = 0;
			content[317] = 0;
			content[318] = 0;
			content[319] = 0;
			content[320] = 0;
			content[321] = 0;
			content[322] = 0;
			content[323] = 0;
			content[324] = 0;
			content[325] = 0;
			content[326] = 0;
			content[327] = 0;
			content[328] = 0;
			content[329] = 0;
			content[330] = 0;
			content[331] = 0;
			content[332] = 0;
			content[333] = 0;
			content[334] = 0;
			content[335] = 0;
			content[336] = 0;
			content[337] = 0;
			content[338] = 0;
			content[339] = 0;
			content[340] = 0;
			content[341] = 0;
			content[342] = 0;
			content[343] = 0;
			content[344] = 0;
			content[345] = 0;
			content[346] = 0;
			// Like TurFile's template, this one ends with 255, 255, 0, 0.
			content[347] = 255;
			content[348] = 255;
			content[349] = 0;
			content[350] = 0;
			this.FileContent = content;
		}

		private void DestroyContent()
		{
			this.FileContent = null;
		}

		private void FinalizeContent()
		{
			this.FileContent = null;
		}

		/// <summary>
		/// Hands out the array itself, as TurFile does, and returns null after Dispose.
		/// </summary>
		public byte[] GetFileContent()
		{
			return this.FileContent;
		}

		/// <summary>
		/// As in TurFile, either argument only drops the array.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.FileContent = null;
				return;
			}
			this.FileContent = null;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Views a native 16-byte block as eight consecutive ushort fields at offsets 0, 2, 4 and so on
	/// up to 14, in the order year, month, day of week, day, hour, minute, second, milliseconds.
	/// </summary>
	public class _WTSYSTEMTIME : IDisposable
	{
		/// <summary>
		/// Owning pointer to the native block, assignable from outside. Once it is set, this object
		/// frees the block on Dispose, so the same block must not be freed elsewhere or handed to a
		/// second wrapper.
		/// </summary>
		public unsafe void* _m_pData;

		/// <summary>
		/// Frees the block and zeroes the pointer, so a second call, or a call after Dispose, frees
		/// nothing.
		/// </summary>
		private unsafe void DestroyData()
		{
			_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		/// <summary>
		/// Does the same as DestroyData; Dispose(false) goes through it.
		/// </summary>
		private unsafe void FinalizeData()
		{
			_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe ushort wYear
		{
			get
			{
				// A wrapper without a block reads 0 instead of throwing.
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)pData;
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				// Writes to a null block are silently dropped, so a value set before _m_pData is
				// assigned is lost.
				if (pData != null)
				{
					*(ushort*)pData = value;
				}
			}
		}

		public unsafe ushort wMonth
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					// The pointer is cast to byte* and moved by 2, one ushort past the year,
					// before the ushort cast; adding 2 to the typed pointer would step by whole
					// struct sizes.
					num = *(ushort*)((byte*)pData + 2);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 2) = value;
				}
			}
		}

		public unsafe ushort wDayOfWeek
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)((byte*)pData + 4);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 4) = value;
				}
			}
		}

		public unsafe ushort wDay
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)((byte*)pData + 6);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 6) = value;
				}
			}
		}

		public unsafe ushort wHour
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)((byte*)pData + 8);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 8) = value;
				}
			}
		}

		public unsafe ushort wMinute
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)((byte*)pData + 10);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 10) = value;
				}
			}
		}

		public unsafe ushort wSecond
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					num = *(ushort*)((byte*)pData + 12);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 12) = value;
				}
			}
		}

		public unsafe ushort wMilliseconds
		{
			get
			{
				ushort num = 0;
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					// Offset 14 is the last ushort of the 16-byte block.
					num = *(ushort*)((byte*)pData + 14);
				}
				return num;
			}
			set
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 14) = value;
				}
			}
		}

		/// <summary>
		/// Protected copy of the free-and-clear step, so subclasses can release the block.
		/// </summary>
		protected unsafe void Cleanup()
		{
			_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		/// <summary>
		/// Both paths free the block at most once and leave _m_pData null; true frees inline, while
		/// false delegates to FinalizeData.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_SYSTEMTIME* pData = (_SYSTEMTIME*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		/// <summary>
		/// Frees the block and suppresses finalization; a second call finds a null pointer and does
		/// nothing.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Views a native block with the int Bias at 0, a name at 4, the int StandardBias at 84, a
	/// second name at 88 and the int DaylightBias at 168; the names are read-only, while the three
	/// biases can be read and written.
	/// </summary>
	public class _WTTIME_ZONE_INFORMATION : IDisposable
	{
		/// <summary>
		/// Owned in the same way as in _WTSYSTEMTIME: Dispose frees it with Module1.delete and
		/// nulls it.
		/// </summary>
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		/// <summary>
		/// Bias at offset 0 is read and written as a plain int; the (int) cast in its setter
		/// changes nothing.
		/// </summary>
		public unsafe int Bias
		{
			get
			{
				int num = 0;
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					num = *(int*)pData;
				}
				return num;
			}
			set
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					*(int*)pData = (int)value;
				}
			}
		}

		public unsafe string StandardName
		{
			get
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				string result;
				if (pData != null)
				{
					// The string(char*) constructor reads UTF-16 characters from offset 4 up to
					// the first null character, so the name must end with one inside the block;
					// StandardBias starts 80 bytes further on, at 84.
					result = new string((char*)((byte*)pData + 4));
				}
				else
				{
					// Without a block the name is the empty string, not null.
					result = "";
				}
				return result;
			}
		}

		public unsafe int StandardBias
		{
			get
			{
				int num = 0;
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					num = *(int*)((byte*)pData + 84);
				}
				return num;
			}
			set
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					*(int*)((byte*)pData + 84) = (int)value;
				}
			}
		}

		public unsafe string DaylightName
		{
			get
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				string result;
				if (pData != null)
				{
					// Read in the same way as StandardName, starting at 88; DaylightBias follows
					// 80 bytes further on, at 168.
					result = new string((char*)((byte*)pData + 88));
				}
				else
				{
					result = "";
				}
				return result;
			}
		}

		public unsafe int DaylightBias
		{
			get
			{
				int num = 0;
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					// Offset 168 holds the last field this wrapper exposes.
					num = *(int*)((byte*)pData + 168);
				}
				return num;
			}
			set
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if (pData != null)
				{
					*(int*)((byte*)pData + 168) = (int)value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_TTIME_ZONE_INFORMATION* pData = (_TTIME_ZONE_INFORMATION*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Views a native block holding two 32-bit values at offsets 0 and 4 and a ushort at 8.
	/// </summary>
	public class _WTDEFVIEWLIST : IDisposable
	{
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe uint dwSerial
		{
			get
			{
				// The field is read as int and cast to uint; in the default unchecked context the
				// bits are kept, so a stored -1 comes back as 4294967295.
				int num = 0;
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					num = *(int*)pData;
				}
				return (uint)num;
			}
			// The setter casts back to int without loss for the same reason, e.g. 4294967295 is
			// stored as -1.
			set
			{
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					*(int*)pData = (int)value;
				}
			}
		}

		public unsafe uint dwPhysVal
		{
			get
			{
				int num = 0;
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					// dwPhysVal sits 4 bytes in, right after dwSerial, and goes through the same
					// int-to-uint cast.
					num = *(int*)((byte*)pData + 4);
				}
				return (uint)num;
			}
			set
			{
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					*(int*)((byte*)pData + 4) = (int)value;
				}
			}
		}

		public unsafe ushort wUnit
		{
			get
			{
				ushort num = 0;
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					// wUnit is 16 bits wide at offset 8, right after the two 32-bit fields.
					num = *(ushort*)((byte*)pData + 8);
				}
				return num;
			}
			set
			{
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					*(ushort*)((byte*)pData + 8) = value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_TDEFVIEWLIST* pData = (_TDEFVIEWLIST*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Exposes one byte of its native block, byNum at offset 0.
	/// </summary>
	public class _WEEPDEFVIEWLIST : IDisposable
	{
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe byte byNum
		{
			get
			{
				byte result = 0;
				_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					// Read as an unsigned byte, so the values run from 0 to 255.
					result = *(byte*)pData;
				}
				return result;
			}
			set
			{
				_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
				if (pData != null)
				{
					*(byte*)pData = value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_EEPDEFVIEWLIST* pData = (_EEPDEFVIEWLIST*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Views two 32-bit floats: fAccuracyAbs at 0 and fAccuracyRel at 4.
	/// </summary>
	public class _WTPROBEACCURACY : IDisposable
	{
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe float fAccuracyAbs
		{
			get
			{
				// A wrapper without a block reports 0f here, not NaN.
				float result = 0f;
				_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
				if (pData != null)
				{
					result = *(float*)pData;
				}
				return result;
			}
			set
			{
				_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
				if (pData != null)
				{
					*(float*)pData = value;
				}
			}
		}

		public unsafe float fAccuracyRel
		{
			get
			{
				float result = 0f;
				_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
				if (pData != null)
				{
					// Read 4 bytes in, just past the first float, as raw float bits; no unit or
					// range is applied.
					result = *(float*)((byte*)pData + 4);
				}
				return result;
			}
			set
			{
				_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
				if (pData != null)
				{
					*(float*)((byte*)pData + 4) = value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_TPROBEACCURACY* pData = (_TPROBEACCURACY*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Views a 32-bit dwPhysVal at offset 0 followed by a signed byte, sbyExp, at offset 4.
	/// </summary>
	public class _WTPRBPHYSVAL : IDisposable
	{
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe uint dwPhysVal
		{
			get
			{
				int num = 0;
				_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					// Read as int and cast to uint, keeping the bits as in _WTDEFVIEWLIST.
					num = *(int*)pData;
				}
				return (uint)num;
			}
			set
			{
				_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					*(int*)pData = (int)value;
				}
			}
		}

		public unsafe sbyte sbyExp
		{
			get
			{
				sbyte result = 0;
				_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					// Signed, so the byte at offset 4 reads as -128 to 127; a raw byte of 255
					// comes back as -1.
					result = *(sbyte*)((byte*)pData + 4);
				}
				return result;
			}
			set
			{
				_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					*(sbyte*)((byte*)pData + 4) = value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_TPRBPHYSVAL* pData = (_TPRBPHYSVAL*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public partial class _WEEPPRBPHYSVAL : IDisposable
	{
		/// <summary>
		/// Owning pointer, as in the other wrappers; byNum at offset 0 is read and written through
		/// it.
		/// </summary>
		public unsafe void* _m_pData;

		private unsafe void DestroyData()
		{
			_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		private unsafe void FinalizeData()
		{
			_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		public unsafe byte byNum
		{
			get
			{
				byte result = 0;
				_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					// An unsigned byte from 0 to 255, or 0 when no block is attached.
					result = *(byte*)pData;
				}
				return result;
			}
			set
			{
				_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
				if (pData != null)
				{
					*(byte*)pData = value;
				}
			}
		}

		protected unsafe void Cleanup()
		{
			_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
			if ((IntPtr)0 != (IntPtr)((void*)pData))
			{
				Module1.delete((void*)pData);
			}
			this._m_pData = (void*)0;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				_EEPPRBPHYSVAL* pData = (_EEPPRBPHYSVAL*)this._m_pData;
				if ((IntPtr)0 != (IntPtr)((void*)pData))
				{
					Module1.delete((void*)pData);
				}
				this._m_pData = (void*)0;
				return;
			}
			// Either path ends with _m_pData null, so disposing a wrapper twice frees its block
			// only once.
			this.FinalizeData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
