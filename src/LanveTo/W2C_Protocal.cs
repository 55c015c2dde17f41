namespace LanveTo
{
    /// <summary>
    /// Server-to-client message ids as an enum, for handlers registered by enum value; the values
    /// are those of the same names in ProtoID.
    /// </summary>
    public enum W2C_Protocal : short
    {
        W2C_GUILD_RET_BATTLE_TREE = ProtoID.W2C_GUILD_RET_BATTLE_TREE,
        W2C_GUILD_BATTLE_RECORD_UPDATE = ProtoID.W2C_GUILD_BATTLE_RECORD_UPDATE,
        W2C_GUILD_BATTLE_RET_CUR_BRECORD = ProtoID.W2C_GUILD_BATTLE_RET_CUR_BRECORD,
        W2C_GUILD_BATTLE_RET_TARGET_BRECORD = ProtoID.W2C_GUILD_BATTLE_RET_TARGET_BRECORD,
        W2C_GUILD_BATTLE_RANK = ProtoID.W2C_GUILD_BATTLE_RANK,
        W2C_GUILD_RET_BATTLE_STATE = ProtoID.W2C_GUILD_RET_BATTLE_STATE,
        W2C_GUILD_COPY_INFO = ProtoID.W2C_GUILD_COPY_INFO,
        W2C_GUILD_COPY_RANK = ProtoID.W2C_GUILD_COPY_RANK,
        W2C_GUILD_COPY_CHALLENGE = ProtoID.W2C_GUILD_COPY_CHALLENGE,
        W2C_GUILD_COPY_MAP_LIST = ProtoID.W2C_GUILD_COPY_MAP_LIST,
    }
}
