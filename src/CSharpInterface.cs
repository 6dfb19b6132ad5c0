using System.Collections.Generic;

public class SocketBuffData
{
    public byte[] buffer;
    public int len;
}

/// <summary>
/// The socket link to the game server: received packets wait here until the main thread takes them.
/// This build has no game server, so nothing is ever queued.
/// </summary>
public class CNetLink
{
    private readonly List<SocketBuffData> mBuffers = new List<SocketBuffData>();

    public List<SocketBuffData> GetBuffers()
    {
        return mBuffers;
    }
}

public class CSharpInterface
{
    public static readonly CNetLink mCNetLink = new CNetLink();
}

/// <summary>
/// Hands a received packet to the script side.
/// </summary>
public class NetReceiver
{
    public void OnGetStream(byte[] buff, int startIndex, int len)
    {
        LSharpDLL.LSharpInterface.ReceiveS2C(buff, startIndex, len);
    }
}
