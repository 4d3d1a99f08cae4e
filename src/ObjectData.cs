/*
 * Keeps one placed object's fields in a 200-byte block behind pData. Every property calls Load
 * before it reads or writes at a fixed offset, and every setter calls Save afterward. The
 * constructors fill that block by copying another record or from ids.
 */
using System;

public unsafe class ObjectData : MemoryDataBase
{
	const int dataSize = 200;
	public int uniqueID
	{
		get{
			Load ();
			return (int) pData [0];
		}
		set{
			Load ();
			pData [0] = value;
			Save ();
		}
	}
	
	public int objectID
	{
		get{
			Load ();
			return (int) pData [4];
		}
		set{
			Load ();
			pData [4] = value;
			Save ();
		}
	}

	public CryptoIntVar level
	{
		get{
			Load ();
			return new CryptoIntVar(pData, 8);
		}
		set{
			Load ();
			// Level is copied in as eight bytes from the value's own block, starting eight bytes
			// into this record.
			CopyMemory((IntPtr)pData + 8, value.pData, new UIntPtr(8));
			Save ();
		}
	}
	
	public int leftTopPos
	{
		get{
			Load ();
			return (int) pData [10];
		}
		set{
			Load ();
			pData [10] = value;
			Save ();
		}
	}

	public ObjectData(ObjectData other) : base(dataSize)
	{
		CopyMemory(pData, other.pData, new UIntPtr(dataSize));
		Save ();
	}

	public ObjectData() : base(dataSize)
	{
		level = new CryptoIntVar(0);
	}

	public ObjectData(WOEObjectID objectId, int unqiueID = 0) : base(dataSize)
	{
		this.uniqueID = unqiueID;
		this.objectID = (int)objectId;
	}

	public ObjectData(int uniqueID, int objectId, int level) : base(dataSize)
	{
		this.uniqueID = uniqueID;
		this.objectID = objectId;
		this.level = new CryptoIntVar(level);
	}
}
