/*
 * Declares three callback signatures for receive, send and error, each taking one NetPacket.
 */
using UnityEngine;

public delegate void NetRecvHandler(NetPacket packet);
public delegate void NetSendHandler(NetPacket packet);
public delegate void NetErrorHandler(NetPacket packet);
