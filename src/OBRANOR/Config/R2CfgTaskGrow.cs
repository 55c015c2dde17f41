using OBRANOR;

namespace OBRANOR.Config
{
    public partial class R2CfgTaskGrow : R2ConfigBase<int, R2CfgTaskGrow>
    {

    }
}
