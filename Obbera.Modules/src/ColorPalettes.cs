/*
 * Builds one shared, ordered list of named WPF colours the first time the type is used, and keeps
 * it in a static field for the rest of the program. The static constructor appends 140 entries one
 * after another, so each entry's list index is fixed by where its Add call stands: black is index
 * 0 and the last entry is index 139. Each entry pairs a System.Windows.Media.Color with a
 * hand-written Name string. Nothing derives one from the other, so the two can drift apart if only
 * one is edited. Nothing here refills or resets the list, so whatever a caller does to it stays in
 * place for the life of the AppDomain.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Obbera.Modules
{
    /// <summary>
    /// All state is static and an instance carries no data of its own, so the palette is reached
    /// through the type rather than through an object.
    /// </summary>
    public class ColorPalettes
    {
        /// <summary>
        /// Runs exactly once per AppDomain, before the first read or write of FullPalette, because
        /// a class with an explicit static constructor is initialised on first use of a static
        /// member. If any Add here threw, the runtime would wrap the error in a
        /// TypeInitializationException, and every later access to the type would throw that same
        /// exception.
        /// </summary>
        static ColorPalettes()
        {
            // The list must exist before the first Add, since calling Add on a null field would
            // throw NullReferenceException inside the type initialiser; it starts empty and grows
            // as the calls below run in order.
            FullPalette = new List<ColorItem>();

            #region item1
            // Index 0. List.Add always appends at the end, so an entry's index equals the number
            // of Add calls above it. Inserting a new call anywhere shifts every later index up by
            // one; for example, adding one before this line would move black to index 1 and the
            // last entry to index 140.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Black,
                Name = "black"
            });
            #endregion

            #region item2
            // Index 1. Colors.Yellow, like the other named Colors properties used here, returns a
            // fully opaque Color (alpha 255). Color is a struct, so each entry holds its own copy
            // of the value.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Yellow,
                Name = "yellow"
            });
            #endregion

            #region item3
            // Index 2. The first thirteen entries, indices 0 to 12, are broad base colours and
            // neutrals; after them the list turns to long runs of related shades.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Orange,
                Name = "orange"
            });
            #endregion

            #region item4
            // Index 3. Colors.Red is pure red (255, 0, 0). The darker reds crimson, dark red and
            // firebrick sit much later, at indices 50, 136 and 137.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Red,
                Name = "red"
            });
            #endregion

            #region item5
            // Index 4. Colors.Magenta holds the same ARGB value as Colors.Fuchsia, so a search by
            // Color value over this list stops here rather than at the fuchsia entry further down.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Magenta,
                Name = "magenta"
            });
            #endregion

            #region item6
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Blue,
                Name = "blue"
            });
            #endregion

            #region item7
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Green,
                Name = "green"
            });
            #endregion

            #region item8
            // Index 7. Further brown and tan shades are grouped near the end of the list, at
            // indices 127 to 134.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Brown,
                Name = "brown"
            });
            #endregion

            #region item9
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PaleVioletRed,
                Name = "pale violet red"
            });
            #endregion

            #region item10
            // Index 9. In WPF, Colors.Gray (128 per channel) is darker than Colors.DarkGray (169
            // per channel) despite the names, so entry order here does not follow brightness.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Gray,
                Name = "gray"
            });
            #endregion

            #region item11
            // Index 10. Colors.DarkGreen (0, 100, 0) is darker than Colors.Green (0, 128, 0) at
            // index 6.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkGreen,
                Name = "dark green"
            });
            #endregion

            #region item12
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkCyan,
                Name = "dark cyan"
            });
            #endregion

            #region item13
            // Index 12. From here to index 39, the entries run through whites, greys, creams and
            // pale yellows. Many of these are very close in value, so neighbouring entries can
            // look almost alike on screen.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.White,
                Name = "white"
            });
            #endregion

            #region item14
            // Index 13. Add does not look for an existing entry with the same Color or Name, so
            // every call here adds a new element whatever came before it.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkGray,
                Name = "dark gray"
            });
            #endregion

            #region item15
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SeaShell,
                Name = "sea shell"
            });
            #endregion

            #region item16
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkGray,
                Name = "dark gray"
            });
            #endregion

            #region item17
            // Index 16. Silver, LightGray and Gainsboro, at indices 16 to 18, step from darker to
            // lighter grey (192, 211 and 220 per channel).
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Silver,
                Name = "silver"
            });
            #endregion

            #region item18
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightGray,
                Name = "light gray"
            });
            #endregion

            #region item19
            // Index 18. Name text is stored exactly as written, and this one starts with a capital
            // letter. Default string equality is ordinal and case-sensitive, so a lookup for the
            // all-lower-case spelling would not find it.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Gainsboro,
                Name = "Gainsboro"
            });
            #endregion

            #region item20
            FullPalette.Add(new ColorItem
            {
                Color = Colors.GhostWhite,
                Name = "ghost white"
            });
            #endregion

            #region item21
            FullPalette.Add(new ColorItem
            {
                Color = Colors.WhiteSmoke,
                Name = "white smoke"
            });
            #endregion

            #region item22
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Snow,
                Name = "snow"
            });
            #endregion

            #region item23
            FullPalette.Add(new ColorItem
            {
                Color = Colors.FloralWhite,
                Name = "floral white"
            });
            #endregion

            #region item24
            // Index 23. Snow, floral white, ivory and the entries around them differ by only a few
            // units in one or two channels.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Ivory,
                Name = "ivory"
            });
            #endregion

            #region item25
            FullPalette.Add(new ColorItem
            {
                Color = Colors.OldLace,
                Name = "old lace"
            });
            #endregion

            #region item26
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Linen,
                Name = "linen"
            });
            #endregion

            #region item27
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Beige,
                Name = "beige"
            });
            #endregion

            #region item28
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Cornsilk,
                Name = "cornsilk"
            });
            #endregion

            #region item29
            FullPalette.Add(new ColorItem
            {
                Color = Colors.AntiqueWhite,
                Name = "antique white"
            });
            #endregion

            #region item30
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PapayaWhip,
                Name = "papaya whip"
            });
            #endregion

            #region item31
            FullPalette.Add(new ColorItem
            {
                Color = Colors.BlanchedAlmond,
                Name = "blanched almond"
            });
            #endregion

            #region item32
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Bisque,
                Name = "bisque"
            });
            #endregion

            #region item33
            FullPalette.Add(new ColorItem
            {
                Color = Colors.NavajoWhite,
                Name = "navajo white"
            });
            #endregion

            #region item34
            // Index 33, the last of the cream and beige shades before the pale yellows begin.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Wheat,
                Name = "wheat"
            });
            #endregion

            #region item34
            // Index 34. From this entry on, each region label number matches the entry's list
            // index. Above it, the label is one higher than the index; for example, region item33
            // holds index 32.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightYellow,
                Name = "light yellow"
            });
            #endregion

            #region item35
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LemonChiffon,
                Name = "lemon chiffon"
            });
            #endregion

            #region item36
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PaleGoldenrod,
                Name = "pale goldenrod"
            });
            #endregion

            #region item37
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightGoldenrodYellow,
                Name = "light goldenrod yellow"
            });
            #endregion

            #region item38
            // Index 38. Colors.Khaki is a pale shade, while Colors.DarkKhaki is kept apart at
            // index 126 among the olives.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Khaki,
                Name = "khaki"
            });
            #endregion

            #region item39
            // Index 39, the last entry of the pale and yellow run.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Gold,
                Name = "gold"
            });
            #endregion

            #region item40
            // Index 40. Indices 40 to 52 move through oranges, salmons and reds, ending at rosy
            // brown.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SandyBrown,
                Name = "sandy brown"
            });
            #endregion

            #region item 41
            // Index 41. Colors.DarkOrange and Colors.Orange at index 2 hold different values, so a
            // search by Color tells the two apart.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkOrange,
                Name = "dark orange"
            });
            #endregion

            #region item 42
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PeachPuff,
                Name = "peach puff"
            });
            #endregion

            #region item 43
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightSalmon,
                Name = "light salmon"
            });
            #endregion

            #region item 44
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkSalmon,
                Name = "dark salmon"
            });
            #endregion

            #region item 45
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightCoral,
                Name = "light coral"
            });
            #endregion

            #region item 46
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Salmon,
                Name = "salmon"
            });
            #endregion

            #region item 47
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Coral,
                Name = "coral"
            });
            #endregion

            #region item 48
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Tomato,
                Name = "tomato"
            });
            #endregion

            #region item 49
            FullPalette.Add(new ColorItem
            {
                Color = Colors.OrangeRed,
                Name = "orange red"
            });
            #endregion

            #region item 50
            // Index 50. Crimson begins the deeper reds of this run, followed by indian red and
            // rosy brown.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Crimson,
                Name = "crimson"
            });
            #endregion

            #region item 51
            FullPalette.Add(new ColorItem
            {
                Color = Colors.IndianRed,
                Name = "indian red"
            });
            #endregion

            #region item 52
            FullPalette.Add(new ColorItem
            {
                Color = Colors.RosyBrown,
                Name = "rosy brown"
            });
            #endregion

            #region item 53
            // Index 53. Indices 53 to 64 cover pale pinks, pinks and violets, ending at medium
            // violet red.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LavenderBlush,
                Name = "lavender blush"
            });
            #endregion

            #region item 54
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MistyRose,
                Name = "misty rose"
            });
            #endregion

            #region item 55
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Pink,
                Name = "pink"
            });
            #endregion

            #region item 56
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightPink,
                Name = "light pink"
            });
            #endregion

            #region item 57
            // Index 57. Thistle, plum, orchid and violet, at indices 57 to 60, step from paler to
            // stronger pink-violet.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Thistle,
                Name = "thistle"
            });
            #endregion

            #region item 58
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Plum,
                Name = "plum"
            });
            #endregion

            #region item 59
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Orchid,
                Name = "orchid"
            });
            #endregion

            #region item 60
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Violet,
                Name = "violet"
            });
            #endregion

            #region item 61
            // Index 61. Colors.Fuchsia has the same ARGB value as Colors.Magenta, so a search by
            // Color value returns index 4 and never this one. This entry can only be reached by
            // its index or by its Name text.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Fuchsia,
                Name = "fuchsia"
            });
            #endregion

            #region item 62
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DeepPink,
                Name = "deep pink"
            });
            #endregion

            #region item 63
            FullPalette.Add(new ColorItem
            {
                Color = Colors.HotPink,
                Name = "hot pink"
            });
            #endregion

            #region item 64
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumVioletRed,
                Name = "medium violet red"
            });
            #endregion

            #region item 65
            // Index 65. Indices 65 to 74 run through dark magentas and purples to the slate blues.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkMagenta,
                Name = "dark magenta"
            });
            #endregion

            #region item 66
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Purple,
                Name = "purple"
            });
            #endregion

            #region item 67
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumOrchid,
                Name = "medium orchid"
            });
            #endregion

            #region item 68
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkOrchid,
                Name = "dark orchid"
            });
            #endregion

            #region item 69
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkViolet,
                Name = "dark violet"
            });
            #endregion

            #region item 70
            FullPalette.Add(new ColorItem
            {
                Color = Colors.BlueViolet,
                Name = "blue violet"
            });
            #endregion

            #region item 71
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Indigo,
                Name = "indigo"
            });
            #endregion

            #region item 72
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumPurple,
                Name = "medium purple"
            });
            #endregion

            #region item 73
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumSlateBlue,
                Name = "medium slate blue"
            });
            #endregion

            #region item 74
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SlateBlue,
                Name = "slate blue"
            });
            #endregion

            #region item 75
            // Index 75. Indices 75 to 98 are the blues, from the palest (lavender, alice blue,
            // azure) to midnight blue at index 98.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Lavender,
                Name = "lavender"
            });
            #endregion

            #region item 76
            FullPalette.Add(new ColorItem
            {
                Color = Colors.AliceBlue,
                Name = "alice blue"
            });
            #endregion

            #region item 77
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Azure,
                Name = "azure"
            });
            #endregion

            #region item 78
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightCyan,
                Name = "light cyan"
            });
            #endregion

            #region item 79
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PaleTurquoise,
                Name = "pale turquoise"
            });
            #endregion

            #region item 80
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PowderBlue,
                Name = "powder blue"
            });
            #endregion

            #region item 81
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightBlue,
                Name = "light blue"
            });
            #endregion

            #region item 82
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SkyBlue,
                Name = "sky blue"
            });
            #endregion

            #region item 83
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightSkyBlue,
                Name = "light sky blue"
            });
            #endregion

            #region item 84
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DeepSkyBlue,
                Name = "deep sky blue"
            });
            #endregion

            #region item 85
            // Index 85. Colors.Cyan and Colors.Aqua at index 86 share one ARGB value, so a search
            // by Color finds this entry first.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Cyan,
                Name = "cyan"
            });
            #endregion

            #region item 86
            // Index 86. Because of the shared value noted at index 85, this entry is reached only
            // by its index or its Name text.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Aqua,
                Name = "aqua"
            });
            #endregion

            #region item 87
            // Index 87. Slate gray and light slate gray sit inside the blue run, whereas dark
            // slate gray is placed with the greens at index 108.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SlateGray,
                Name = "slate gray"
            });
            #endregion

            #region item 88
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightSlateGray,
                Name = "light slate gray"
            });
            #endregion

            #region item 89
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightSteelBlue,
                Name = "light steel blue"
            });
            #endregion

            #region item 90
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SteelBlue,
                Name = "steel blue"
            });
            #endregion

            #region item 91
            FullPalette.Add(new ColorItem
            {
                Color = Colors.CornflowerBlue,
                Name = "cornflower blue"
            });
            #endregion

            #region item 92
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DodgerBlue,
                Name = "dodger blue"
            });
            #endregion

            #region item 93
            FullPalette.Add(new ColorItem
            {
                Color = Colors.RoyalBlue,
                Name = "royal blue"
            });
            #endregion

            #region item 94
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumBlue,
                Name = "medium blue"
            });
            #endregion

            #region item 95
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Navy,
                Name = "navy"
            });
            #endregion

            #region item 96
            // Index 96. Navy (0, 0, 128) and dark blue (0, 0, 139) at indices 95 and 96 are close
            // neighbours in value.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkBlue,
                Name = "dark blue"
            });
            #endregion

            #region item 97
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkSlateBlue,
                Name = "dark slate blue"
            });
            #endregion

            #region item 98
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MidnightBlue,
                Name = "midnight blue"
            });
            #endregion

            #region item 99
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MintCream,
                Name = "mint cream"
            });
            #endregion

            #region item 100
            // Index 100. Indices 99 to 123 cover the pale mint and honeydew shades, then the
            // aquamarines and turquoises, cadet blue and teal, and finally the greens up to yellow
            // green.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Honeydew,
                Name = "honeydew"
            });
            #endregion

            #region item 101
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Aquamarine,
                Name = "aquamarine"
            });
            #endregion

            #region item 102
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Turquoise,
                Name = "turquoise"
            });
            #endregion

            #region item 103
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumTurquoise,
                Name = "medium turquoise"
            });
            #endregion

            #region item 104
            // Index 104. The blank line after this entry has no effect on order, so the next entry
            // follows directly at index 105.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkTurquoise,
                Name = "dark turquoise"
            });
            #endregion


            #region item 105
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightSeaGreen,
                Name = "light sea green"
            });
            #endregion

            #region item 106
            FullPalette.Add(new ColorItem
            {
                Color = Colors.CadetBlue,
                Name = "cadet blue"
            });
            #endregion

            #region item 107
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Teal,
                Name = "teal"
            });
            #endregion

            #region item 108
            // Index 108. Placed among the greens and teals, away from the other slate greys in the
            // blue run at indices 87 and 88.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkSlateGray,
                Name = "dark slate gray"
            });
            #endregion

            #region item 109
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkSeaGreen,
                Name = "dark sea green"
            });
            #endregion

            #region item 110
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumAquamarine,
                Name = "medium aquamarine"
            });
            #endregion

            #region item 111
            FullPalette.Add(new ColorItem
            {
                Color = Colors.PaleGreen,
                Name = "pale green"
            });
            #endregion

            #region item 112
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LightGreen,
                Name = "light green"
            });
            #endregion

            #region item 113
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumSpringGreen,
                Name = "medium spring green"
            });
            #endregion

            #region item 114
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SpringGreen,
                Name = "spring green"
            });
            #endregion

            #region item 115
            FullPalette.Add(new ColorItem
            {
                Color = Colors.MediumSeaGreen,
                Name = "medium sea green"
            });
            #endregion

            #region item 116
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SeaGreen,
                Name = "sea green"
            });
            #endregion

            #region item 117
            FullPalette.Add(new ColorItem
            {
                Color = Colors.ForestGreen,
                Name = "forest green"
            });
            #endregion

            #region item 118
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LimeGreen,
                Name = "lime green"
            });
            #endregion

            #region item 119
            // Index 119. In WPF, Colors.Lime is full-intensity green (0, 255, 0), whereas
            // Colors.Green at index 6 is half intensity (0, 128, 0).
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Lime,
                Name = "lime"
            });
            #endregion

            #region item 120
            FullPalette.Add(new ColorItem
            {
                Color = Colors.LawnGreen,
                Name = "lawn green"
            });
            #endregion

            #region item 121
            // Index 121. Another Name that begins with a capital letter; see index 18 for how that
            // affects lookups by name.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Chartreuse,
                Name = "Chartreuse"
            });
            #endregion

            #region item 122
            FullPalette.Add(new ColorItem
            {
                Color = Colors.GreenYellow,
                Name = "green yellow"
            });
            #endregion

            #region item 123
            FullPalette.Add(new ColorItem
            {
                Color = Colors.YellowGreen,
                Name = "yellow green"
            });
            #endregion

            #region item 124
            // Index 124. Indices 124 to 137 move from olives and dark khaki through tans,
            // goldenrods and browns to the dark reds that close the named-colour part of the list.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkOliveGreen,
                Name = "dark olive green"
            });
            #endregion

            #region item 125
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Olive,
                Name = "olive"
            });
            #endregion

            #region item 126
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkKhaki,
                Name = "dark khaki"
            });
            #endregion

            #region item 127
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Tan,
                Name = "tan"
            });
            #endregion

            #region item 128
            FullPalette.Add(new ColorItem
            {
                Color = Colors.BurlyWood,
                Name = "burly wood"
            });
            #endregion

            #region item 129
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Goldenrod,
                Name = "goldenrod"
            });
            #endregion

            #region item 130
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkGoldenrod,
                Name = "dark goldenrod"
            });
            #endregion

            #region item 131
            // Index 131. Peru, like Sienna at index 133, keeps a capitalised Name, so a
            // case-sensitive lookup must use that exact spelling.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Peru,
                Name = "Peru"
            });
            #endregion

            #region item 132
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Chocolate,
                Name = "chocolate"
            });
            #endregion

            #region item 133
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Sienna,
                Name = "Sienna"
            });
            #endregion

            #region item 134
            FullPalette.Add(new ColorItem
            {
                Color = Colors.SaddleBrown,
                Name = "saddle brown"
            });
            #endregion

            #region item 135
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Maroon,
                Name = "maroon"
            });
            #endregion

            #region item 136
            FullPalette.Add(new ColorItem
            {
                Color = Colors.DarkRed,
                Name = "dark red"
            });
            #endregion

            #region item 137
            // Index 137, the last entry taken from a named Colors property.
            FullPalette.Add(new ColorItem
            {
                Color = Colors.Firebrick,
                Name = "firebrick"
            });
            #endregion

            #region item 138
            // Index 138. Color.FromRgb builds a fully opaque colour (alpha 255) from red, green
            // and blue bytes. The int literals convert to byte only because they are constants
            // between 0 and 255, so a value such as 256 would not compile.
            FullPalette.Add(new ColorItem
            {
                Color = Color.FromRgb(255, 182, 1),
                Name = "obbera orange"
            });
            #endregion

            #region item 139
            // Index 139, the final entry, so FullPalette.Count is 140 once the constructor
            // finishes. It is built the same way as index 138, from explicit channel bytes.
            FullPalette.Add(new ColorItem
            {
                Color = Color.FromRgb(255, 226, 154),
                Name = "light obbera orange"
            });
            #endregion
        }

        /// <summary>
        /// The field is public, static and not readonly, so any code can add, remove or reorder
        /// entries, or assign a whole new list. Every reader in the AppDomain shares this one field
        /// and sees the change. It already holds the filled list at its first access, because the
        /// static constructor finishes before that access does.
        /// </summary>
        public static List<ColorItem> FullPalette;
    }
}
