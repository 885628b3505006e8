/*
 * Keeps a primitive value in memory only in disguised form. Each write XORs the value's bytes with
 * a random per-instance key and puts them in a randomly chosen one of 20 slots, then refills the
 * slot it left with random filler. CSecureVar<T> converts T to and from a buffer of up to 8 bytes,
 * while CSecureVarBase owns the slots, the keys and an integrity copy. Once a callback has been
 * set through NotifyEvent, each read checks the active slot against that copy and reports a
 * mismatch. WellRng supplies every random number from one static state shared by all instances.
 */
using System;
using System.Runtime.InteropServices;

namespace CytaVan
{
	/// <summary>
	/// Both constructors run Initialize first, which sizes the value from T and stores zero, so a
	/// new instance reads back as zero until Set is called.
	/// </summary>
	public class CSecureVar<T> : CSecureVarBase
		where T : IConvertible
	{
		public CSecureVar()
		{
			Initialize(typeof (T));
		}

		public CSecureVar(T value)
		{
			Initialize(typeof (T));
			Set(value);
		}

		public T ConvertBool(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToBoolean(acBuff, 0), typeof (T));
		}

		public T ConvertDouble(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToDouble(acBuff, 0), typeof (T));
		}

		public T ConvertFloat(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToSingle(acBuff, 0), typeof (T));
		}

		public T ConvertInt16(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToInt16(acBuff, 0), typeof (T));
		}

		public T ConvertInt32(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToInt32(acBuff, 0), typeof (T));
		}

		public T ConvertInt64(byte[] acBuff)
		{
			return (T) Convert.ChangeType(BitConverter.ToInt64(acBuff, 0), typeof (T));
		}

		/// <summary>
		/// GetValue writes only m_nTypeSize bytes into the zeroed 8-byte buffer, so the wider
		/// readers below see zeros above the value. For a byte, ConvertInt16 reads acBuff[0] plus a
		/// zero high byte, so a stored 200 comes back as 200.
		/// </summary>
		public T Get()
		{
			var acBuff = new byte[8];
			GetValue(acBuff, acBuff.Length);

			switch (m_nTypeSize)
			{
				case 1:
					if (typeof (T).Equals(typeof (Boolean)))
					{
						return ConvertBool(acBuff);
					}
					else if (typeof (T).Equals(typeof (sbyte)))
					{
						// The unchecked cast keeps the sign, so a stored 0xFF reads back as -1.
						return (T) Convert.ChangeType(unchecked((sbyte) acBuff[0]), typeof (T));
					}
					else
					{
						return ConvertInt16(acBuff);
					}

				case 2:
					if (typeof (T).Equals(typeof (ushort)))
					{
						return (T) Convert.ChangeType(BitConverter.ToUInt16(acBuff, 0), typeof (T));
					}
					return ConvertInt16(acBuff);

				case 4:
					if (typeof (T).Equals(typeof (float)))
					{
						return ConvertFloat(acBuff);
					}
					else if (typeof (T).Equals(typeof (uint)))
					{
						return (T) Convert.ChangeType(BitConverter.ToUInt32(acBuff, 0), typeof (T));
					}
					else
					{
						return ConvertInt32(acBuff);
					}

				case 8:
					if (typeof (T).Equals(typeof (double)))
					{
						return ConvertDouble(acBuff);
					}
					else
					{
						return ConvertInt64(acBuff);
					}

				default:
					return ConvertInt64(acBuff);
			}
		}

		/// <summary>
		/// Integers and bool are widened to Int64 and turned into 8 bytes, and SetValue keeps only
		/// the first m_nTypeSize of them. For example, an int 300 gives 2C 01 00 00 … on a
		/// little-endian machine, and four bytes are stored. Convert.ToInt64 throws
		/// OverflowException for a ulong above long.MaxValue.
		/// </summary>
		public bool Set(T value)
		{
			if (m_nTypeSize > 8)
			{
				return false;
			}

			byte[] acBuff;

			// Float and double go through their own bit patterns, because widening them to Int64
			// would drop the fraction.
			if (typeof (T).Equals(typeof (float)))
			{
				acBuff = BitConverter.GetBytes(Convert.ToSingle(value));
			}
			else if (typeof (T).Equals(typeof (double)))
			{
				acBuff = BitConverter.GetBytes(Convert.ToDouble(value));
			}
			else
			{
				acBuff = BitConverter.GetBytes(Convert.ToInt64(value));
			}

			return SetValue(acBuff, acBuff.Length);
		}
	}

	public class CSecureVarBase
	{
		//< 데이터
		protected byte[] m_abyDataXorKey;
		//<

		//< Verify
		protected byte[] m_acVerifyStorage;
		/// <summary>
		/// A single key byte used at every position of m_acVerifyStorage, separate from the data
		/// key.
		/// </summary>
		protected byte m_byVerifXorKey;
		//<

		//< 관리
		protected int m_nActiveIndex;
		public int m_nDataType;
		/// <summary>
		/// The slot left by the last write; the next slot choice tries to avoid it as well as the
		/// active slot.
		/// </summary>
		protected int m_nOldIndex;
		/// <summary>
		/// The count of meaningful bytes, from 1 to 8 for the types Set accepts; every copy, XOR
		/// and compare loop runs over only this many bytes.
		/// </summary>
		protected int m_nTypeSize;
		//<

		//< 스토리지
		protected DATA_STRG[] m_pstStrg;
		//<

		protected WellRng m_WellRng;

		public CSecureVarBase()
		{
		}

		/// <summary>
		/// Makes twenty slots, each with an 8-byte storage buffer and an 8-byte garbage buffer that
		/// holds the filler written back when the slot is left.
		/// </summary>
		protected bool AllocMem()
		{
			m_pstStrg = new DATA_STRG[20];
			for (int i = 0; i < 20; i++)
			{
				m_pstStrg[i].acStorage = new byte[8];
				m_pstStrg[i].acGarbage = new byte[8];
			}

			m_acVerifyStorage = new byte[8];

			return true;
		}

		/// <summary>
		/// Usually returns m_nActiveIndex. Otherwise it returns the first slot flagged active, or
		/// slot 0 when none is.
		/// </summary>
		protected int GetCurrentStrgIndex()
		{
			if (m_pstStrg[m_nActiveIndex].bActive)
			{
				return m_nActiveIndex;
			}

			for (int i = 0; i < 20; i++)
			{
				if (m_pstStrg[i].bActive)
				{
					return i;
				}
			}

			return 0;
		}

		/// <summary>
		/// Maps a 32-bit draw onto nMin..nMax inclusive by remainder: GetRandom(0, 19) is rnd % 20,
		/// so a draw of 45 gives 5.
		/// </summary>
		protected int GetRandom(int nMin, int nMax)
		{
			uint rnd = WellRng.WELLRNG512();
			return (int) (rnd % (nMax - nMin + 1)) + nMin;
		}

		/// <summary>
		/// Draws up to 10 random slots and keeps the first that is neither the active slot nor the
		/// last one left. After 10 misses, the last draw is used as it is, and it may equal the
		/// active slot. The current active slot then becomes m_nOldIndex.
		/// </summary>
		protected void GetStrgIndexToSave(out int nIndex, out int nOldIndex)
		{
			nIndex = 0;
			nOldIndex = 0;
			int nActiveIndex = GetCurrentStrgIndex();
			int nRetryCount = 0;
			int nNewIndex = 0;

			while (++nRetryCount <= 10)
			{
				nNewIndex = GetRandom(0, 19);
				if (nNewIndex != nActiveIndex && nNewIndex != m_nOldIndex)
				{
					break;
				}
			}

			m_nOldIndex = nActiveIndex;
			nOldIndex = nActiveIndex;
			nIndex = nNewIndex;
		}

		protected int GetTickTime()
		{
			return Environment.TickCount;
		}

		/// <summary>
		/// The zero-size and oversized-buffer checks return without writing, which leaves pBuff as
		/// it was. A failed check is reported, but the stored bytes are still returned.
		/// </summary>
		protected void GetValue(byte[] pBuff, int nBuffSize)
		{
			if (nBuffSize == 0
			    || (nBuffSize > 8 && m_nTypeSize > nBuffSize))
			{
				return;
			}

			int nActiveIndex = GetCurrentStrgIndex();

			if (NotifyEvent.bEnable && !VerifyValue(nActiveIndex))
			{
				NotifyEvent.NotifyFalsification();
			}

			for (int i = 0; i < m_nTypeSize; i++)
			{
				pBuff[i] = (byte) (m_pstStrg[nActiveIndex].acStorage[i] ^ m_abyDataXorKey[i]);
			}
		}

		/// <summary>
		/// WELLINIT picks the shared start index, and the keys are then drawn, before SetMemInit
		/// runs, because SetMemInit needs the slots, the keys and m_nTypeSize. Bool and char are
		/// sized as 1 and 2 bytes because Marshal.SizeOf would give their marshaled sizes.
		/// </summary>
		protected void Initialize(Type t)
		{
			WellRng.WELLINIT();

			m_nTypeSize = t.Equals(typeof (Boolean))
				? sizeof (Boolean)
				: (t.Equals(typeof (char))
					? sizeof (short)
					: Marshal.SizeOf(t));
			m_nActiveIndex = 0;
			m_nOldIndex = 0;
			m_abyDataXorKey = new byte[8];

			for (int i = 0; i < 8; i++)
			{
				m_abyDataXorKey[i] = (byte) GetRandom(0, 255);
			}

			m_byVerifXorKey = (byte) GetRandom(0, 255);

			AllocMem();
			SetMemInit(m_nTypeSize);
		}

		/// <summary>
		/// VerifyValue repeats this XOR and compares the result. Any change to the slot that
		/// doesn't go through SetValue therefore fails the next check.
		/// </summary>
		protected void SetIntegrityCheckValue(int nActiveIndex)
		{
			for (int i = 0; i < m_nTypeSize; i++)
			{
				m_acVerifyStorage[i] = (byte) (m_pstStrg[nActiveIndex].acStorage[i] ^ m_byVerifXorKey);
			}
		}

		/// <summary>
		/// Fills each slot's storage and garbage with the same random bytes and marks slot 0 active
		/// so that the first index lookup finds it. It then writes zero through SetValue, which
		/// sets the starting value and the integrity copy.
		/// </summary>
		protected void SetMemInit(int nTypeSize)
		{
			if (m_pstStrg == null || nTypeSize > 8)
			{
				return;
			}

			for (int j = 0; j < 20; j++)
			{
				for (int i = 0; i < nTypeSize; i++)
				{
					byte byRndValue = (byte) GetRandom(0, 255);
					m_pstStrg[j].acStorage[i] = byRndValue;
					m_pstStrg[j].acGarbage[i] = byRndValue;
				}
			}

			m_pstStrg[0].bActive = true;

			var acBuff = new byte[8];
			SetValue(acBuff, acBuff.Length);
		}

		/// <summary>
		/// The new slot is flagged active before the old one is cleared, and the old one gets its
		/// garbage back so that no encoded value stays behind. When the chosen slot equals the old
		/// one, the clearing is skipped so the new value survives. The integrity copy is refreshed
		/// last.
		/// </summary>
		protected bool SetValue(byte[] pBuff, int nBuffSize)
		{
			if (nBuffSize == 0 || (nBuffSize > 8 && m_nTypeSize > nBuffSize))
			{
				return false;
			}

			int nNewStrgIndex;
			int nOldStrgIndex;

			GetStrgIndexToSave(out nNewStrgIndex, out nOldStrgIndex);

			for (int i = 0; i < m_nTypeSize; i++)
			{
				m_pstStrg[nNewStrgIndex].acStorage[i] = (byte) (pBuff[i] ^ m_abyDataXorKey[i]);
			}

			m_nActiveIndex = nNewStrgIndex;
			m_pstStrg[nNewStrgIndex].bActive = true;

			if (nNewStrgIndex != nOldStrgIndex)
			{
				Buffer.BlockCopy(m_pstStrg[nOldStrgIndex].acGarbage, 0, m_pstStrg[nOldStrgIndex].acStorage, 0, m_nTypeSize);
				m_pstStrg[nOldStrgIndex].bActive = false;
			}

			SetIntegrityCheckValue(nNewStrgIndex);

			return true;
		}

		protected bool VerifyValue(int nActiveIndex)
		{
			for (int i = 0; i < m_nTypeSize; i++)
			{
				byte byValue = (byte) (m_pstStrg[nActiveIndex].acStorage[i] ^ m_byVerifXorKey);
				if (byValue != m_acVerifyStorage[i])
				{
					return false;
				}
			}

			return true;
		}
	}

	/// <summary>
	/// A global switch and handler for failed integrity checks. Every instance consults it on each
	/// read.
	/// </summary>
	internal static class NotifyEvent
	{
		public static bool bEnable;

		public delegate void CallbackFalsificationNotify();

		public static event CallbackFalsificationNotify CallbackFalsificationNotifyHandler;

		public static void NotifyFalsification()
		{
			if (CallbackFalsificationNotifyHandler != null)
			{
				CallbackFalsificationNotifyHandler();
			}
		}

		/// <summary>
		/// Turns on checking for all instances and replaces, rather than adds to, any earlier
		/// handler.
		/// </summary>
		public static void SetCallback(CallbackFalsificationNotify callback)
		{
			bEnable = true;
			CallbackFalsificationNotifyHandler = callback;
		}
	}

	/// <summary>
	/// The table and index are static, so all instances draw from one sequence. WELLINIT only picks
	/// a start index with System.Random and leaves the table as it is.
	/// </summary>
	public class WellRng
	{
		private const int WELLRNG512_TB_NUM = 16;

		/* defined in WELLRNG512.h */
		private static uint _index = 0;
		private static uint[] _state =
		{
			414664567, 2282248934, 4279200368, 1711684554,
			2405801727, 4167216745, 1634467795, 376229701,
			3608007406, 1308918612, 956543938, 2808555105,
			1231636301, 1047427035, 2932959818, 3654703836
		};

		public static void WELLINIT()
		{
			Random random = new Random();
			_index = (uint) random.Next(0, WELLRNG512_TB_NUM);
		}

		/* method that generate random number */
		public static uint WELLRNG512()
		{
			uint a, b, c, d;

			a = _state[_index];
			c = _state[(_index + 13)&(WELLRNG512_TB_NUM - 1)];
			b = a^c^(a << WELLRNG512_TB_NUM)^(c << 15);
			c = _state[(_index + 9)&(WELLRNG512_TB_NUM - 1)];
			c ^= (c >> 11);
			a = _state[_index] = b^c;
			d = a^((a << 5)&0xda442d20);
			// Each draw steps the index back by one modulo 16, for example from 0 to 15, and
			// returns the state entry it has just rewritten.
			_index = (_index + WELLRNG512_TB_NUM - 1) & (WELLRNG512_TB_NUM - 1);
			a = _state[_index];
			_state[_index] = a^b^d^(a << 2)^(b << 18)^(c << 28);
			return _state[_index];
		}
	}
}
