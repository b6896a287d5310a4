/*
 * Holds IPacket objects as a last-in, first-out stack that refuses an entry Contains already
 * finds, which compares with Equals. Each operation locks the list, and Pop returns null when the
 * stack is empty.
 */
using System;
using System.Collections;

namespace VelsaRia
{
    public  class UDPacketStack
	{
		protected ArrayList packetList = ArrayList.Synchronized(new ArrayList());

		public UDPacketStack()
		{
		}

		//---------------------------------------------------------------
		public void Enstack( IPacket packet )
		{
			lock( this.packetList )
			{
				if( !this.packetList.Contains(packet) ) this.packetList.Add( packet );
			}
		}

		//---------------------------------------------------------------
		public IPacket Pop()
		{
			lock( this.packetList )
			{
				int num = this.packetList.Count;
				if( num > 0 ) 
				{
					// Reads from the end, so the packet added most recently comes out first.
					IPacket packet = (IPacket)this.packetList[ num-1 ];
					this.packetList.RemoveAt( num-1 );
					return packet;
				} 
				return null;
			}
		}

		//---------------------------------------------------------------
		public void Clear()
		{
			lock( this.packetList ) this.packetList.Clear();
		}
	}
}
