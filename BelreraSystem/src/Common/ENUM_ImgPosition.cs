/*
 * Names nine image positions: 1 to 8 run clockwise around the edge from top-left, and 9 is the
 * center.
 */
namespace BelreraSystem.Common
{
    /// <summary>
    /// 图片位置：1左上,2上中,3右上,4右中,5右下,6下中,7左下,8左中,9居中
    /// </summary>
    public enum ENUM_ImgPosition
    {
        ipTopLeft = 1,
        ipTop = 2,
        ipTopRight = 3,
        ipRight = 4,
        ipBottomRight = 5,
        ipBottom = 6,
        ipBottomLeft = 7,
        ipLeft = 8,
        ipCenter = 9
    }
}
