/*
 * Maps each of the nine guild flag values to its sprite name, and any other value falls back to
 * "flag_1" so that a sprite name is still returned.
 */
namespace Guilds
{
  public static class GuildUtils
  {
    public static string GetFlagSpriteName(GUILD_FLAG flag)
    {
      switch (flag)
      {
        case GUILD_FLAG.FLAG_NO_1:
          return "flag_1";
        case GUILD_FLAG.FLAG_NO_2:
          return "flag_2";
        case GUILD_FLAG.FLAG_NO_3:
          return "flag_3";
        case GUILD_FLAG.FLAG_NO_4:
          return "flag_4";
        case GUILD_FLAG.FLAG_NO_5:
          return "flag_5";
        case GUILD_FLAG.FLAG_NO_6:
          return "flag_6";
        case GUILD_FLAG.FLAG_NO_7:
          return "flag_7";
        case GUILD_FLAG.FLAG_NO_8:
          return "flag_8";
        case GUILD_FLAG.FLAG_NO_9:
          return "flag_9";
      }

      return "flag_1";
    }
  }
}
