/*
 * Copies every native memory control block of a device config into a managed table sorted by block
 * Id, and frees each block's native data as it goes. Private helpers call the memory manager. One
 * marks four tables loaded in a fixed order. Another allocates a table, reads it and returns it as
 * an int.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using Cyteza.Falcon;
using Cyteza.Falcon.ManufacturerSdk;
using ManagedBridge;

namespace ManagedBridge
{
	public class SystemBConfigDownloaderPrivate : AbstractDeviceConfigDownloaderPrivate
	{
		private int m_applicationProgram1StartAddress;

		private int m_applicationProgram2StartAddress;

		private int m_groupObjectStartAddress;

		private int m_associationStartAddress;

		private int m_addressTableStartAddress;

		private SortedDictionary<int, byte[]> m_memoryControlBlockTable = new SortedDictionary<int, byte[]>();

		public unsafe SystemBConfigDownloaderPrivate(Bus bus, DeviceConfig* config, DeviceConfigDownloader* wrapper)
			: base(bus, config, wrapper)
		{
			// Stays false if anything below throws, so the finally block disposes the base of a
			// half-built object; both normal exits set it first.
			bool constructed = false;
			try
			{
				// The two pointers at this offset are treated as the begin and end of a
				// MemoryControlBlock array, and their difference is the block count; an empty
				// range exits early.
				MemoryControlBlock** blocks = (MemoryControlBlock**)((byte*)config + 132);
				if (0 >= (int)(blocks[1] - blocks[0]))
				{
					constructed = true;
					return;
				}
				int index = 0;
				do
				{
					MemoryControlBlock* block = blocks[0] + index;
					// SortedDictionary.Add throws on a duplicate Id, which triggers the finally
					// cleanup; the data is copied before the next line deletes its native buffer.
					m_memoryControlBlockTable.Add(block->Id, ConversionHelper.ToByteArray(block->Data, block->Size));
					MemoryControlBlockHelper.delete(block->Data, 1);
					index++;
				}
				while (index < (int)(blocks[1] - blocks[0]));
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool setLoadedState()
		{
			// Stops at the first failure, leaving the remaining tables unmarked.
			if (!m_memoryManager->setLoadedState(ObjectIndex.ApplicationProgram2, -1))
			{
				return false;
			}
			if (!m_memoryManager->setLoadedState(ObjectIndex.ApplicationProgram1, -1))
			{
				return false;
			}
			if (!m_memoryManager->setLoadedState(ObjectIndex.AssociationTable, -1))
			{
				return false;
			}
			return m_memoryManager->setLoadedState(ObjectIndex.AddressTable, -1);
		}

		private void partialDownload()
		{
		}

		private unsafe int initTable(ObjectIndex table, int size, int readWriteAccess)
		{
			if (!m_memoryManager->allocateTable(table))
			{
				return -1;
			}
			// Returns -1 if allocation or the read fails; otherwise the bytes read are converted
			// to an int.
			byte[] array = m_memoryManager->readTable(table, size, readWriteAccess);
			if (array == null)
			{
				return -1;
			}
			return ConversionHelper.ToInt32(array);
		}
	}
}
