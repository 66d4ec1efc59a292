namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	/// <summary>
	/// Packs ten virtual finger slots into one ulong, four bits each, holding a terminal finger ID
	/// from 1 to 10; zero means unassigned. prvFill marks used IDs by bit number, prvConflict marks
	/// slots still waiting for an ID.
	/// </summary>
	public class SyrilinFingerID
	{
		public ulong FingerIDs
		{
			// Reading resolves every pending conflict by giving the slot the lowest free ID; e.g.
			// if IDs 1 and 2 are taken, a conflicting slot 3 gets 2 in bits 12 to 15.
			get
			{
				if (prvConflict != 0) // If prvConflict has FingerID and not replaced
					for (int i = 0; i < 10; i++) // Iterate 10 virtual finger
					{
						ulong rm = 0xFUL; // Remove
						ushort bitNum = 0x0001; // For Conflict
						bitNum <<= i;
						if ((prvConflict & bitNum) != 0)
							for (int k = 1; k <= 10; k++) // Iterate for absolutly unoccupied FingerID
							{
								bitNum = 0x0001;
								bitNum <<= k;
								if ((prvFill & bitNum) == 0)
								{
									prvFill |= bitNum;

									bitNum = 0x0001;
									bitNum = (ushort)~(bitNum << i);
									prvConflict &= bitNum;

									rm = ~(rm << i * 4);
									ulong fingerId = (ulong)k;
									fingerId <<= (i * 4);

									prvFingerIDs = (prvFingerIDs & rm) | fingerId;

									break;
								}
							}
					}

				return prvFingerIDs;
			}
			set
			{
				// The packed IDs and the prvFill and prvConflict marks are all reset here,
				// so only the new value counts as occupied.
				prvFingerIDs = 0;
				prvFill = 0;
				prvConflict = 0;
				for (int n = 0; n < 10; n++)
				{
					ushort bitNum = 0x0001; // For check with Fill
					ulong retrieve = 0xFUL;
					retrieve <<= (n * 4);
					// Nibble n is slot n; IDs above 10 are treated as zero, so they end up as a
					// conflict.
					ushort FingerID = (ushort)((value & retrieve) >> (n * 4)); // Retrieve FingerID from n-th virtualFinger
					if (FingerID > 10)
						FingerID = 0;
					bitNum <<= FingerID;
					// A duplicate ID or a zero both put the slot into conflict instead of storing
					// it.
					if ((bitNum & prvFill) != 0 || FingerID == 0)
					{
						bitNum = 0x0001;
						bitNum <<= n;
						prvConflict |= bitNum;
					}
					else
					{
						retrieve = ~retrieve;
						prvFingerIDs = ((ulong)FingerID << (n * 4)) | (prvFingerIDs & retrieve);
						prvFill |= bitNum;
					}
				}
			}
		}
		/// <summary>
		/// Reading a slot that has no usable ID assigns one and marks it filled, so the getter
		/// changes state. Returns 0 only when all ten IDs are in use.
		/// </summary>
		public byte this[int index]
		{
			get
			{
				int i = index; // for Read
				ulong retrieve = 0xFUL;
				ushort bitNum = 0x0001;
				bitNum <<= index;
				if ((prvConflict & bitNum) == 0)
				{
					retrieve = prvFingerIDs & (retrieve << i * 4);
					byte ret = (byte)(retrieve >> (i * 4));
					if (ret != 0) return ret;
				}

				for (int k = 1; k <= 10; k++) // Iterate for absolutly unoccupied FingerID
				{
					bitNum = 0x0001;
					bitNum <<= k;
					if ((prvFill & bitNum) == 0)
					{
						prvFill |= bitNum;

						bitNum = 0x0001;
						bitNum = (ushort)~(bitNum << index);
						prvConflict &= bitNum;

						retrieve = ~(retrieve << i * 4);
						ulong fingerId = (ulong)k;
						fingerId <<= (i * 4);

						prvFingerIDs = (prvFingerIDs & retrieve) | fingerId;

						return (byte)k;
					}
				}
				return 0;
			}
			set
			{
				// An out-of-range index or ID is ignored silently. An ID another slot uses puts the
				// slot into conflict and leaves its old nibble unchanged.
				if (index < 10 && value < 11)
				{
					// bitNum Used in Conflict(index) and Fill(value)
					ushort bitNum = 0x0001;
					bitNum <<= value;
					ushort oldID = (ushort)((prvFingerIDs >> (index * 4)) & 0xFUL);
					if ((bitNum & prvFill) != 0 && oldID != value) //FingerID conflict
					{
						bitNum = 0x0001;
						bitNum <<= index;
						prvConflict |= bitNum;
					}
					else
					{
						ulong retrieve = 0xFUL; // Retrieve FingerID from n-th virtualFinger
						retrieve = ~(retrieve << index * 4);
						ulong fingerID = value;
						fingerID <<= (index * 4);
						prvFingerIDs = (prvFingerIDs & retrieve) | fingerID;
						prvFill &= (ushort)~(0x0001 << oldID);
						prvFill |= bitNum;
						prvConflict &= (ushort)~(0x0001 << index);
					}
				}
			}
		}
		/// <summary>
		/// Gives each of the first count slots a usable ID of its own, as reading the slot does.
		/// </summary>
		public void CheckDuplicate(int count)
		{
			for (int i = 0; i < count && i < 10; i++)
			{
				var id = this[i];
			}
		}
		private ulong prvFingerIDs = 0;
		private ushort prvConflict = 0;
		private ushort prvFill = 0;
	}
}
