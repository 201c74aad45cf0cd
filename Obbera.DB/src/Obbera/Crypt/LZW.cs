/*
 * Compresses and decompresses byte arrays with a variable-width LZW code, where codes 0–255 stand
 * for single bytes, 256 resets the dictionary, 257 ends the stream, and new strings get codes
 * above 257 at widths from 9 up to 12 bits. Compress runs CompressLZW, which feeds each source
 * byte through EncodeLZW; WriteLZWCode packs the emitted codes MSB-first into an oversized buffer,
 * which is then trimmed. Decompress calls DecompressLZW twice: the first pass has no destination
 * and only counts output bytes, and the second writes into an array of exactly that size.
 * Compression raises Progress as it goes, and GetProgress reads the value.
 */
using System;

namespace Obbera.Crypt
{
	internal class LZW
	{
		/// <summary>
		/// Code that resets the dictionary and the code width; it is the first code in every
		/// compressed stream.
		/// </summary>
		const int CLEAR = 256;
		/// <summary>
		/// End-of-data code; the decoder stops reading input when it sees it.
		/// </summary>
		const int EOI = 257;
		/// <summary>
		/// Size of the code tables, and also the marker for "no code" in empty prefixes and unused
		/// slots.
		/// </summary>
		const int NO_LZW_CODE = 4096;
		/// <summary>
		/// Number of slots per code in the encoder's prefix lookup table; each slot holds a code
		/// that extends that prefix by one byte.
		/// </summary>
		const int PREFIXTABLE = 12;

        public event EventHandler Progress;

		/// <summary>
		/// Encoder state passed by ref through EncodeLZW and WriteLZWCode. uOffset counts the bits
		/// already used in lpDest[uDest], and uCurrentPrefix is the code of the longest string
		/// matched so far.
		/// </summary>
		struct LC
		{
			public uint[] lpPrefixTable;
			public uint uDataSize;
			public uint uCodeSize;
			public uint uAvail;
			public byte[] lpDest;
			public uint uDest;
			public uint uCurrentPrefix;
			public byte cCurrentSuffix;
			public uint uOffset;
		}

		/// <summary>
		/// Decoder state. uCodeMask is 2^uCodeSize−1 and is also the table size at which the code
		/// width grows; uOldCode is the previous code, or NO_LZW_CODE right after a reset.
		/// </summary>
		struct LD
		{
			public uint uDataSize;
			public uint uCodeSize;
			public uint uCodeMask;
			public uint uAvail;
			public uint uOldCode;
			public byte cFirstChar;
			public byte[] lpDest;
			public uint uStackPointer;
		}

		

		/// <summary>
		/// Output byte limit for the current decode pass; it is 0 in the counting pass, so nothing
		/// is written then.
		/// </summary>
		uint m_uMaxDecompressedSize;
		/// <summary>
		/// Bytes produced by the current decode pass; after the counting pass it holds the exact
		/// output size.
		/// </summary>
		uint m_uDecompressedSize;
		/// <summary>
		/// Compression progress in percent, 0 to 99, updated every 100000 source bytes.
		/// </summary>
		int m_iProgress;
		
		public LZW()
		{
			m_uDecompressedSize = 0;
			m_uMaxDecompressedSize = 0;
			m_iProgress = 0;
		}


		public byte[] Compress(byte[] lpSource)
		{
			uint i;


			// Leaves more room than the 1.5 bytes that a 12-bit code per input byte can take, plus
			// space for the CLEAR and EOI codes. WriteLZWCode ORs into the current byte, so
			// unwritten bytes must be zero.
			byte[] lpDest = new byte[2 * lpSource.Length + 20];

			for (i = 0; i < lpDest.Length; i++)
				lpDest[i] = 0;



			// Komprimieren
			uint uSize = CompressLZW(lpSource, lpDest, lpSource.Length);
			if (uSize == 0)
			{
				throw new Exception("LZW compression error");
			}

			// Trims the result to the bytes actually written, including a final partly filled
			// byte.
			byte[] result = new byte[uSize];

			for (i = 0; i < uSize; i++)
				result[i] = lpDest[i];

			return result;
		}


		public byte[] Decompress(byte[] lpSource)
		{
			uint uSizeSource = (uint)lpSource.Length;

			// STEP 1
			// Entkomprimierungsgröße berechnen
			// Step 2
			// entkomprimieren
			if(DecompressLZW(lpSource, null, uSizeSource, 0) == 0)
			{
				byte[] lpDest = new byte[m_uDecompressedSize];

				// The second pass decodes the same input again, now writing into the exact-size
				// buffer. A nonzero result from either pass means a code was greater than the next
				// free table entry.
				if (DecompressLZW(lpSource, lpDest, uSizeSource, m_uDecompressedSize) == 0)
				{
					return lpDest;
				}
			}

			throw new Exception("LZW decompression error");
		}

		int DecompressLZW(byte[] lpSource, byte[] lpDest, ulong dwSizeSource, uint dwSizeDestMax)
		{
			uint i;
			ulong x, y;
			uint uBitCount;

			LD LD = new LD();

			uint[] uPrefix = new uint[NO_LZW_CODE];
			byte[] cSuffix = new byte[NO_LZW_CODE];
			byte[] cStack = new byte[NO_LZW_CODE];
			int iErrorCode = 0;

			// With dwSizeDestMax set to 0 the pass only counts, because DecodeLZW writes a byte
			// only while m_uDecompressedSize is below this limit.
			m_uMaxDecompressedSize = dwSizeDestMax;
			m_uDecompressedSize = 0;

			for (i = 0; i < NO_LZW_CODE; i++)
			{
				uPrefix[i] = 0;
				cSuffix[i] = 0;
				cStack[i] = 0;
			}



			LD.lpDest = lpDest;
			LD.uDataSize = 8;
			// Codes 0–257 are predefined, so the first new string gets code 258.
			LD.uAvail = EOI + 1;
			LD.uOldCode = NO_LZW_CODE;	// Defined as NO_LZW_CODE
			LD.uCodeSize = LD.uDataSize + 1;
			// Codes start at 9 bits, which gives a mask of 511.
			LD.uCodeMask = ((uint) 1 << (byte)LD.uCodeSize) - 1 ;

			// Sets up the single-byte roots: prefix none, suffix the byte itself. DecodeLZW's
			// chain walk ends at these entries.
			for(i = 0; i < CLEAR; i++)
			{
				uPrefix[i] = NO_LZW_CODE;
				cSuffix[i] = (byte)i;
			}

		   

			LD.uStackPointer = 0;

	
			// x holds pending bits left-aligned at bit 31 of its low 32 bits, and uBitCount says
			// how many of them are valid.
			x	= 0;
			uBitCount = 0;

			for(y = 0; y < dwSizeSource; y++)
			{
				// Appends the next byte just below the pending bits. For example, with 3 bits
				// pending the byte lands in bits 21..28.
				x += (ulong)lpSource[y] << (24 -  (byte)uBitCount);
				uBitCount += 8;

				while(uBitCount >= LD.uCodeSize)
				{
					// Takes the top uCodeSize bits of the 32-bit window. Shifting x left then
					// moves the next code to the top, and bits pushed past bit 31 are cut off by
					// this mask on later reads.
					i = (uint)(x & (uint.MaxValue - LD.uCodeMask)) >> (32 - (byte)LD.uCodeSize);
					x = x << (byte)LD.uCodeSize;
					uBitCount -= LD.uCodeSize;

					// EOI ends decoding even if input bytes remain. If the input ends without an
					// EOI, the last status is returned.
					if(i == EOI)
						return iErrorCode;

					iErrorCode = DecodeLZW(i, ref LD, uPrefix,
                                           cSuffix, cStack);

					if(iErrorCode != 0)
					{
						return iErrorCode;
					}
				}


			}


			return iErrorCode;

		}

		/// <summary>
		/// Handles one code: it updates the dictionary and appends the decoded string at
		/// m_uDecompressedSize. It returns 0 on success, or 1 for a code greater than the next free
		/// entry.
		/// </summary>
		int DecodeLZW(uint uCode, ref LD pLD, uint[] uPrefix,
						byte[] cSuffix, byte[] cStack)
		{
			if (uCode == CLEAR)
			{
				pLD.uCodeSize = pLD.uDataSize + 1;
				pLD.uCodeMask = ((uint) 1 << (byte)pLD.uCodeSize) - 1;
				pLD.uAvail = EOI + 1;
				pLD.uOldCode = NO_LZW_CODE;
				
				return 0;
			}

			if (uCode > pLD.uAvail)
				return 1;      
						
			// The first code after a reset is a single byte, and there is no previous string to
			// extend.
			if (pLD.uOldCode == NO_LZW_CODE)
			{		 
				pLD.cFirstChar = (byte) cSuffix[uCode];

				if(m_uDecompressedSize < m_uMaxDecompressedSize)
					pLD.lpDest[m_uDecompressedSize] = pLD.cFirstChar;
				m_uDecompressedSize++;
				
				pLD.uOldCode = uCode;
			
				return 0;
			}
			
			uint uTmpCode = uCode;
		
		
			// A code not yet in the table must be the previous string plus its own first byte. So
			// that byte is pushed, and the previous code is decoded instead.
			if (uCode == pLD.uAvail)
			{
				cStack[pLD.uStackPointer] = pLD.cFirstChar;
				pLD.uStackPointer += 1;
				uCode = pLD.uOldCode;
			}
		
			// Walks the prefix chain from the string's last byte back to its root, pushing the
			// bytes in reverse order.
			while (uCode > CLEAR)
			{
				cStack[pLD.uStackPointer] = cSuffix[uCode];
				pLD.uStackPointer += 1;
				uCode = uPrefix[uCode];
			}
	
		
			pLD.cFirstChar = cSuffix[uCode];
			cStack[pLD.uStackPointer] = pLD.cFirstChar;
			pLD.uStackPointer += 1;
        

			// The new entry is the previous string plus the first byte of this string.
			uPrefix[pLD.uAvail] = pLD.uOldCode;
			cSuffix[pLD.uAvail] = pLD.cFirstChar;
		
        
			if (pLD.uAvail < NO_LZW_CODE)
				pLD.uAvail += 1;
        
        
        
			// Widens the code when the next free entry reaches the mask. For example, at 511 the
			// width grows to 10 bits and the mask to 1023.
			if (pLD.uAvail == pLD.uCodeMask)
			{
                pLD.uCodeSize	+= 1;
				pLD.uCodeMask	= ((uint) 1 << (byte)pLD.uCodeSize) - 1;
			}
		
			pLD.uOldCode	= uTmpCode;
		
			// Pops the stack so the bytes come out in forward order.
			do
			{
				pLD.uStackPointer -= 1;

				if(m_uDecompressedSize < m_uMaxDecompressedSize)
					pLD.lpDest[m_uDecompressedSize] =  cStack[pLD.uStackPointer];
				m_uDecompressedSize++;

			}
			while (pLD.uStackPointer > 0);

			return 0;
		}

		


		/// <summary>
		/// Returns the number of bytes written to lpDest. A CLEAR code opens the stream and an EOI
		/// code closes it.
		/// </summary>
		uint CompressLZW(byte[] lpSource, byte[] lpDest, long dwSize)
		{
			uint uI, uK;

			// Variablen für die LZW-Komprimierung
			LC LC = new LC();

			uint[] uPrefix = new uint[NO_LZW_CODE];
			byte[] cSuffix = new byte[NO_LZW_CODE];
		


			LC.lpDest = lpDest;
			LC.uDest = 0;


			// Each prefix code owns PREFIXTABLE consecutive slots, starting at code*PREFIXTABLE.
			LC.lpPrefixTable = new uint[PREFIXTABLE * NO_LZW_CODE];

			// Tabellen initialisieren
			for (uI = 0; uI < NO_LZW_CODE; uI++)
			{
				uPrefix[uI] = 0;
				cSuffix[uI] = 0;
			}

			for (uI = 0; uI < (PREFIXTABLE * NO_LZW_CODE); uI++)
			{
				LC.lpPrefixTable[uI] = 0;				
			}


						
			LC.uDataSize		= 8;
			LC.uAvail			= EOI + 1;

			// array initialisieren

			for (uI = 0; uI < LC.uAvail; uI++)
			{
				uPrefix[uI]			= NO_LZW_CODE;
				cSuffix[uI]			= (byte)uI;
			}

			for (uI = 0; uI < (PREFIXTABLE * NO_LZW_CODE); uI++)
				LC.lpPrefixTable[uI]	= NO_LZW_CODE;

			m_iProgress = 0;
			EncodeLZW(CLEAR, ref LC, uPrefix, cSuffix);

			for (uK = 0 ; uK < dwSize; uK++)
			{
				// Fortschritt

				if (uK % 100000 == 0)
				{
					// For example, uK 200000 of dwSize 1000000 gives 20.
					m_iProgress = (int)(100L * uK / dwSize);
					OnProgress();
				}

				// Komprimieren
				EncodeLZW(lpSource[uK], ref LC, uPrefix, cSuffix);
			}

			EncodeLZW(EOI, ref LC, uPrefix, cSuffix);

			return LC.uDest;
		}


		/// <summary>
		/// Adds one input byte to the current match, or handles the CLEAR and EOI markers. A code
		/// is written only when the match can't be extended; the byte then starts a new match.
		/// </summary>
		void EncodeLZW(uint uCode, ref LC pLC, uint[] uPrefix, byte[] cSuffix)
		{
			uint uI = 0;

			// Komprimierung initialisieren
			if (uCode == CLEAR)
			{
				pLC.uCurrentPrefix = NO_LZW_CODE;

				pLC.uCodeSize = pLC.uDataSize + 1;
				// NO_LZW_CODE with length 0 resets the bit offset instead of writing anything.
				WriteLZWCode(NO_LZW_CODE, 0, ref pLC);
				WriteLZWCode(uCode, pLC.uCodeSize, ref pLC);

				return;
			}
		
			// Komprimierung abschließen
			else if (uCode == EOI)
			{
				// Flushes the pending match before EOI. No match is pending only if no byte was
				// encoded since the reset.
				if (pLC.uCurrentPrefix != NO_LZW_CODE)
					WriteLZWCode(pLC.uCurrentPrefix, pLC.uCodeSize, ref pLC);
				WriteLZWCode(uCode, pLC.uCodeSize, ref pLC);

				return;
			}

			// Komprimieren des Datenbytes
			pLC.cCurrentSuffix = (byte)uCode;

			bool bEntireMatched = false;
			bool bPrefixTableFull = true;
	
			// Fast path: checks the current prefix's slots. An empty slot means the string is not
			// in the table, because slots fill in order; a full row with no match falls through to
			// the linear scan.
			if (pLC.uCurrentPrefix != NO_LZW_CODE)
			{
				// Durchsuchen der PrefixTable

				for (uI = 0; uI < PREFIXTABLE && bPrefixTableFull != false; uI++)
				{
					uCode = pLC.lpPrefixTable[(pLC.uCurrentPrefix 
								* PREFIXTABLE) + uI]; 

					if (uCode != NO_LZW_CODE)
					{
						if (cSuffix[uCode] == pLC.cCurrentSuffix)
						{
							bEntireMatched = true;
							uI = PREFIXTABLE;
						}
					}
					else
					{
						bPrefixTableFull = false;
					}
				}


				if (!bPrefixTableFull)
					uCode = NO_LZW_CODE;
			}

			// Linear scan, used when there is no current prefix (the byte is then found among the
			// single-byte codes) or when all 12 slots are taken without a match.
			if (pLC.uCurrentPrefix == NO_LZW_CODE || (!bEntireMatched && bPrefixTableFull != false))
			{
				// Die Prefix Table nochmal durchsuchen
				uCode	= NO_LZW_CODE;

				for (uI = (pLC.uCurrentPrefix == NO_LZW_CODE ? 0 : (uint)(EOI + 1)) ; (uCode == NO_LZW_CODE && uI < pLC.uAvail) ; uI++)
				{
					if (uPrefix[uI] == pLC.uCurrentPrefix
						&& cSuffix[uI] == pLC.cCurrentSuffix)
					{
						uCode = uI;
					}
				}

				
			}


			// Entsprechende Zeichenkette ist in der Tabelle
			if (uCode != NO_LZW_CODE)
			{
				pLC.uCurrentPrefix		= uCode;
				return;
			}



			// Zeichenkette ist nicht in der Tabelle. Neue Zeichenkette wir der Tabelle hinzugefügt
			if (pLC.uAvail == (NO_LZW_CODE - 2))
			{
				// With the table at 4094 entries, flushes the match, resets both tables and sends
				// CLEAR at the current width before dropping back to 9 bits. This keeps the
				// decoder's reset in step.
				WriteLZWCode(pLC.uCurrentPrefix, pLC.uCodeSize, ref pLC);

				// Tabelle neu initialisieren
				pLC.uAvail = EOI + 1;

				

				for (uI = 0; uI < pLC.uAvail; uI++)
				{
					uPrefix[uI]			= NO_LZW_CODE;
					cSuffix[uI]			= (byte)uI;
				}

				for (uI = 0; uI < (PREFIXTABLE * NO_LZW_CODE); uI++)
					pLC.lpPrefixTable[uI]	= NO_LZW_CODE;

				// Reset - Code
				WriteLZWCode(CLEAR, pLC.uCodeSize, ref pLC);
			
				pLC.uCodeSize	= pLC.uDataSize + 1;
				pLC.uCurrentPrefix		= pLC.cCurrentSuffix;
				return;
			}


			// Eintrag in Tabelle
			uPrefix[pLC.uAvail]	= pLC.uCurrentPrefix;
			cSuffix[pLC.uAvail]	= pLC.cCurrentSuffix;
			
			// prefix eintragen nach Recodier - Strategie
			for (uI = 0; uI < PREFIXTABLE; uI++)
			{
				// Records the new code in the first free slot of its prefix. If all 12 slots are
				// taken, the code can only be found by the linear scan.
				if (pLC.lpPrefixTable[pLC.uCurrentPrefix * PREFIXTABLE + uI] == NO_LZW_CODE)
				{
					pLC.lpPrefixTable[pLC.uCurrentPrefix * PREFIXTABLE + uI] = pLC.uAvail;
					uI = PREFIXTABLE;
				}
			}

			// Emits the longest match at the width that applied before this entry was counted.
			WriteLZWCode(pLC.uCurrentPrefix, pLC.uCodeSize, ref pLC);

			pLC.uAvail++;
			// The width follows the next free code; for example, 512 gives 10 bits.
			pLC.uCodeSize	= GetCodeLength(pLC.uAvail);
			pLC.uCurrentPrefix		= pLC.cCurrentSuffix;
	
		}

		/// <summary>
		/// Picks the width from the highest set bit among bits 11 down to 9. For example, 700 has
		/// bit 9 as its highest and gives 10, 2100 gives 12, and anything below 512 gives 9.
		/// </summary>
		uint GetCodeLength(uint uCode)
		{
			
			if ((uCode & ((uint) 1 << 11)) != 0)
				return 12;
			if ((uCode & ((uint) 1 << 10)) != 0)
				return 11;
			if ((uCode & ((uint) 1 << 9)) != 0)
				return 10;

			return 9; 
		}
	


		/// <summary>
		/// Packs uCode MSB-first starting at bit uOffset of lpDest[uDest], spanning up to three
		/// bytes; the first byte is ORed to keep earlier bits and later bytes are assigned.
		/// Example: offset 0 and length 9 fill byte 0 and the top bit of byte 1, leaving uDest at 1
		/// and uOffset at 1.
		/// </summary>
		void WriteLZWCode(uint uCode, uint uLength, ref LC pLC)
		{
			uint uPut;

			if (uCode == NO_LZW_CODE && uLength == 0)
			{
				pLC.uOffset = 0;
				return;
			}
	

			uint uSum = pLC.uOffset + uLength;
		
		    
			uPut = uCode << (byte)(32 - uSum);
        
			pLC.lpDest[pLC.uDest] |= (byte)(uPut >> 24);
			pLC.uDest++;
			uSum -= 8;
        
			pLC.lpDest[pLC.uDest] = (byte)((uPut & 0x00FF0000u) >> 16);

			if (uSum >= 8)
			{
				pLC.uDest++;
				uSum -= 8;       
				if (uSum != 0)
					pLC.lpDest[pLC.uDest] = (byte)((uPut & 0x0000FF00u) >> 8);
			}

			// Uebertrag
			pLC.uOffset = uSum;
       
			// After EOI, counts a partly filled last byte in the output length.
			if (uCode == EOI && pLC.uOffset != 0)
				pLC.uDest++;
		}


        void OnProgress()
        {
            if (Progress != null)
                Progress(this, EventArgs.Empty);
        }


	    /// <summary>
	    /// Returns the percentage set by Compress's last progress report.
	    /// </summary>
	    public int GetProgress()
        {
            return m_iProgress;
        }
	}
}
