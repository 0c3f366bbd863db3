/*
 * Holds map layouts as static strings of single-character codes: two test entries and thirty
 * numbered entries, mapData0 through mapData29. The class derives from MonoBehaviour but has no
 * methods, so each string is read directly by field name, and no lookup by index is provided.
 */
using UnityEngine;

public class MapData : MonoBehaviour
{
    /// <summary>
    /// テスト用マップデータ
    /// </summary>
    internal static string mapData0_tes = "000000000000000000000000000000000000000000000000000000000000000000009000";
    internal static string mapData1_tes = "000000000000000000000000000000000000000000000000000000000000000000099000";
    /// <summary>
    /// データベース用マップデータ
    /// </summary>
    internal static string mapData0 = "000000000000000000000000000cbaabc00000333333330091555555551977777dd77777";
    internal static string mapData1 = "000000000000000000000000000432234000888800008888aa1aa00aa1aaccccd00dcccc";
    internal static string mapData2 = "000000000000000000000000000a9889a000033303303330555105501555777d0770d777";
    internal static string mapData3 = "000000000000000000000000000432234000088088880880aa10aaaa01aaccd0dccd0dcc";
    internal static string mapData4 = "000000000000000000000000000cbaabc0005500555500557107777770179d0d9999d0d9";
    internal static string mapData5 = "000000000000000987789000bbbb0000bbbb1222200222214441444414446666dddd6666";
    internal static string mapData6 = "000000000000000876678000999000000999b1bb0000bb1b333330033333555dd00dd555";
    internal static string mapData7 = "00000000000000032cc23000555505505555777107701777999909909999bbbd0dd0dbbb";
    internal static string mapData8 = "000000000000000432234000666006600666881088880188aaa0aaaa0aaaccd0dccd0dcc";
    internal static string mapData9 = "00000000000000032cc23000550055550055710077770017990999999099bd0dbbbbd0db";
    internal static string mapData10 = "0003cbbc3000222200002222144410014441666166661666888888888888aaaddddddaaa";
    internal static string mapData11 = "00042cc24000333000000333155500005551777770077777999990099999bbddd00dddbb";
    internal static string mapData12 = "0003cbbc3000222202202222444104401444666606606666999909909999aadd0dd0ddaa";
    internal static string mapData13 = "0002baab2000ccc00cc00ccc33103333013355505555055577707777077799d0dddd0d99";
    internal static string mapData14 = "0003a99a3000cc000cc000cc210022220012440444444044660666666066880dddddd088";
    internal static string mapData15 = "ca98000089ac1bbb1001bbb1333331133333555155551555777777777777dddddddddddd";
    internal static string mapData16 = "7650000005671aaa0000aaa1ccccc00ccccc222220022222444440044444dddddddddddd";
    internal static string mapData17 = "086504405680077107701770999909909999bbbb0bb0bbbb333303303333dddddddddddd";
    internal static string mapData18 = "543002200345661066660166888088880888aaa0aaaa0aaaccc0cccc0cccdddddddddddd";
    internal static string mapData19 = "64032cc23046510555555015770777777077990999999099bb0bbbbbb0bbdddddddddddd";
    internal static string mapData20 = "30cba99abc03200000000002401414414104106661166601801888888108dddddddddddd";
    internal static string mapData21 = "2c0a9889a0c2b10bbbbbb01b330000000033550555555055770777777077dddddddddddd";
    internal static string mapData22 = "870065560078aa001aa100aaccc000000ccc222000000222444044440444dddddddddddd";
    internal static string mapData23 = "05432cc23450000000000000777107701777999909909999bbbb0bb0bbbbdddddddddddd";
    internal static string mapData24 = "0ba987789ab0012222222210000000000000440444444044660666666066dddddddddddd";
    internal static string mapData25 = "08765445678001999999991001bb1bb1bb10000000000000313100001313dddddddddddd";
    internal static string mapData26 = "cba980089abc555510015555666660066666777770077777000000000000dddddddddddd";
    internal static string mapData27 = "654302203456999109901999aaaa0aa0aaaa00000bb00000cccc0000ccccdddddddddddd";
    internal static string mapData28 = "2cb0a99a0bc2555015510555666066660666777000000777000088880000dddddddddddd";
    internal static string mapData29 = "650432234056610543345016870654456078980765567089ba98766789abdddddddddddd";
}
