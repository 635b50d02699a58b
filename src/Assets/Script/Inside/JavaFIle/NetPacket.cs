/*
 * Defines the record for one network request and a factory that gives each new packet a sequential
 * id.
 */
using System;

using Newtonsoft.Json.Linq;

public class NetPacket
{
	 	public int id = 0;
        public int op = 0;
        public DateTime tmsend = DateTime.MinValue;
        public DateTime tmrecv = DateTime.MinValue;
        public JObject request = null;
        public JObject response = null;
        public string error = string.Empty;
        public Action<JObject> resp_handler = null;
        public int timeout = 0;
        public bool slice = false;
        //是否需要重新发送
        public bool reFlag = false;
        //已经重复的次数
        public int  reCount = 0;
}

/// <summary>
/// Ids start at 1 and rise by one with each CreatePacket call on this instance.
/// </summary>
public class NetPacketFactory : Singleton<NetPacketFactory> {
	private int id = 0;

    public NetPacketFactory()
    {
    }

    public NetPacket CreatePacket()
    {
    	NetPacket p = new NetPacket ();
    	id += 1;
    	p.id = id;
    	return p;
	}
}
