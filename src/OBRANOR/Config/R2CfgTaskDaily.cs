using OBRANOR;

namespace OBRANOR.Config
{
    public partial class R2CfgTaskDaily : R2ConfigBase<int, R2CfgTaskDaily>
    {

    }
}
