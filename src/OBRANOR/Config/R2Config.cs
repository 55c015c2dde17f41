// Some views name the config namespace by its short name R2Config (R2Config.R2CfgModel, R2Config.R2ConfigBase<,>).
global using R2Config = OBRANOR.Config;
