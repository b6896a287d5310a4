namespace VelsaRia
{
    /// <summary>
    /// UDPacketStack に積むパケット。スタックはメンバーを呼ばないので、呼び出し側のパケットが実装する。
    /// </summary>
    public interface IPacket
    {
    }
}
