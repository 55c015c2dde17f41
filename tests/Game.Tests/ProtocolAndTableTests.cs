/*
 * Checks two client data paths: a language-table row looked up by key carries its English text,
 * and an INFO_MAIL_PERSONAL written to a ByteArray and read back from a copy of its bytes keeps
 * every field.
 */
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;
using Xunit;

public class ProtocolAndTableTests
{
    [Fact]
    public void A_table_row_loads_from_the_committed_data()
    {
        R2CfgLanText row = R2ConfigBase<string, R2CfgLanText>.dataMap["EquipSmelting1005"];
        Assert.Equal("Tips", row.lan_en);
    }

    [Fact]
    public void A_record_comes_back_with_the_fields_it_was_written_with()
    {
        // Negative, large and non-ASCII values check that signed numbers and multi-byte text
        // survive the round trip.
        var mail = new INFO_MAIL_PERSONAL { mailId = 77, lv = -2, fromId = 1 << 30, fromName = "Ann Ö", content = "hi", time = -5, status = 1 };
        var bytes = new ByteArray();
        mail.Write(bytes);
        var back = new INFO_MAIL_PERSONAL();
        back.Read(new ByteArray(bytes.ToArray()));
        Assert.Equal(77, back.mailId);
        Assert.Equal(-2, back.lv);
        Assert.Equal(1 << 30, back.fromId);
        Assert.Equal("Ann Ö", back.fromName);
        Assert.Equal("hi", back.content);
        Assert.Equal(-5, back.time);
        Assert.Equal(1, back.status);
    }
}
