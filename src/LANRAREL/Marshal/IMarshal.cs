namespace LANRAREL.Marshal
{
    /// <summary>
    /// A value that writes itself to and reads itself from an OctetsStream. unmarshal fills the
    /// object in place, reading fields in the order marshal wrote them.
    /// </summary>
    public interface IMarshal
    {
        LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os);

        LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os);

        object Clone();
    }
}
