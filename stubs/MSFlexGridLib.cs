// Stand-in for the ActiveX MSFlexGrid's type library (MSFlexGridLib): the alignments MKGrid uses,
// with the control's own values.
namespace MSFlexGridLib
{
	public enum AlignmentSettings
	{
		flexAlignLeftCenter=1,
		flexAlignCenterCenter=4,
		flexAlignRightCenter=7
	}
}
