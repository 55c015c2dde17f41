namespace LanveTo
{
    /// <summary>A message or record that the client writes for the server.</summary>
    public interface IMsgWriter
    {
        void Write(ByteArray bytes);

        short GetProtoID();
    }
}
