namespace LanveTo
{
    /// <summary>A message or record that the client reads from the server's bytes.</summary>
    public interface IMsgReader
    {
        void Read(ByteArray bytes);

        short GetProtoID();
    }
}
