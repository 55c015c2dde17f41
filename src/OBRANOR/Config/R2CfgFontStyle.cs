/*
 * One text style: font, size, alignment, an optional two-colour gradient, an effect with its
 * distance and colour, and the base colour.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace OBRANOR.Config
{
    /// <summary>
    /// Unlike the int-keyed tables, the first type argument here is string.
    /// </summary>
    [ProtoContract]
	public class R2CfgFontStyle: R2ConfigBase<string, R2CfgFontStyle>{
		[ProtoMember(1)]
		public string styleID; //样式ID
		[ProtoMember(2)]
		public int basestyle; //字体样式
		[ProtoMember(3)]
		public int FontSize; //字号
		[ProtoMember(4)]
		public int Alignment; //对齐
		[ProtoMember(5)]
		public int isGradient; //1为渐变
		[ProtoMember(6)]
		public string GradientTop; //渐变上色
		[ProtoMember(7)]
		public string Gradientbottom; //渐变下色
		[ProtoMember(8)]
		public int Effect; //效果
		[ProtoMember(9)]
		public float effectValue; //效果距离
		[ProtoMember(10)]
		public string effectColor; //效果颜色
		[ProtoMember(11)]
		public string Color; //颜色
	}
}
