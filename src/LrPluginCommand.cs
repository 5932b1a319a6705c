/*
 * Holds command strings as public static fields, grouped by form. The 35 adjustments each appear
 * three times: the name plus '+' for increase, the name plus '-' for decrease, and the name plus
 * '0:0' for reset, in the same order in every group. Selectors, ratings and single actions are a
 * word, or a word and digit, followed by ':0'. The class only stores these strings and neither
 * builds nor checks them.
 */
namespace LR_USB
{
    /// <summary>
    /// Static class, so the strings are reached as LrPluginCommand.NAME. The fields are neither
    /// const nor readonly, so any code in the assembly can reassign them, and they cannot serve as
    /// case labels in a switch.
    /// </summary>
    static class LrPluginCommand
    {

        /// <summary>
        /// The order here differs from ENCODER_PHYSICAL, with Temp inserted and Whites ahead of
        /// Blacks, so the two cannot be matched by position.
        /// </summary>
        public static string CONTRAST_INC = "Contrast+";
        /// <summary>
        /// Temp has no ENCODER_PHYSICAL member, so no encoder code in LrPhysicalCommand names it,
        /// and PROGRAMMABLE has no command in any group here.
        /// </summary>
        public static string TEMP_INC = "Temp+";
        public static string SHADOWS_INC = "Shadows+";
        public static string WHITES_INC = "Whites+";
        public static string BLACKS_INC = "Blacks+";
        public static string HIGHLIGHTS_INC = "Highligths+";
        public static string EXPOSURE_INC = "Exposure+";
        public static string CLARITY_INC = "Clarity+";
        public static string VIBRANCE_INC = "Vibrance+";
        public static string SATURATION_INC = "Saturation+";
        /// <summary>
        /// Each of the eight colours has a hue, a saturation and a luminance command, one for each
        /// bit of LrPhysicalCommand.FLAGS.
        /// </summary>
        public static string HUE_RED_INC = "HueRed+";
        public static string SATURATION_RED_INC = "SatRed+";
        public static string LUMINANCE_RED_INC = "LumRed+";
        public static string HUE_ORANGE_INC = "HueOrange+";
        public static string SATURATION_ORANGE_INC = "SatOrange+";
        public static string LUMINANCE_ORANGE_INC = "LumOrange+";
        public static string HUE_YELLOW_INC = "HueYellow+";
        public static string SATURATION_YELLOW_INC = "SatYellow+";
        public static string LUMINANCE_YELLOW_INC = "LumYellow+";
        public static string HUE_GREEN_INC = "HueGreen+";
        public static string SATURATION_GREEN_INC = "SatGreen+";
        public static string LUMINANCE_GREEN_INC = "LumGreen+";
        public static string HUE_AQUA_INC = "HueAqua+";
        public static string SATURATION_AUQA_INC = "SatAqua+";
        public static string LUMINANCE_AQUA_INC = "LumAqua+";
        public static string HUE_BLUE_INC = "HueBlue+";
        public static string SATURATION_BLUE_INC = "SatBlue+";
        public static string LUMINANCE_BLUE_INC = "LumBlue+";
        public static string HUE_PURPLE_INC = "HuePurple+";
        public static string SATURATION_PURPLE_INC = "SatPurple+";
        public static string LUMINANCE_PURPLE_INC = "LumPurple+";
        public static string HUE_MAGENTA_INC = "HueMagenta+";
        public static string SATURATION_MAGENTA_INC = "SatMagenta+";
        public static string LUMINANCE_MAGENTA_INC = "LumMagenta+";
        /// <summary>
        /// Crop closes each group, just as CROP, letter S, is the last member of ENCODER_PHYSICAL.
        /// </summary>
        public static string CROP_INC = "Crop+";

        /// <summary>
        /// Decrease commands follow the increase list entry for entry, with '-' in place of '+'.
        /// </summary>
        public static string CONTRAST_DEC = "Contrast-";
        public static string TEMP_DEC = "Temp-";
        public static string SHADOWS_DEC = "Shadows-";
        public static string WHITES_DEC = "Whites-";
        public static string BLACKS_DEC = "Blacks-";
        public static string HIGHLIGHTS_DEC = "Highligths-";
        public static string EXPOSURE_DEC = "Exposure-";
        public static string CLARITY_DEC = "Clarity-";
        public static string VIBRANCE_DEC = "Vibrance-";
        public static string SATURATION_DEC = "Saturation-";
        public static string HUE_RED_DEC = "HueRed-";
        public static string SATURATION_RED_DEC = "SatRed-";
        public static string LUMINANCE_RED_DEC = "LumRed-";
        public static string HUE_ORANGE_DEC = "HueOrange-";
        public static string SATURATION_ORANGE_DEC = "SatOrange-";
        public static string LUMINANCE_ORANGE_DEC = "LumOrange-";
        public static string HUE_YELLOW_DEC = "HueYellow-";
        public static string SATURATION_YELLOW_DEC = "SatYellow-";
        public static string LUMINANCE_YELLOW_DEC = "LumYellow-";
        public static string HUE_GREEN_DEC = "HueGreen-";
        public static string SATURATION_GREEN_DEC = "SatGreen-";
        public static string LUMINANCE_GREEN_DEC = "LumGreen-";
        public static string HUE_AQUA_DEC = "HueAqua-";
        public static string SATURATION_AUQA_DEC = "SatAqua-";
        public static string LUMINANCE_AQUA_DEC = "LumAqua-";
        public static string HUE_BLUE_DEC = "HueBlue-";
        public static string SATURATION_BLUE_DEC = "SatBlue-";
        public static string LUMINANCE_BLUE_DEC = "LumBlue-";
        public static string HUE_PURPLE_DEC = "HuePurple-";
        public static string SATURATION_PURPLE_DEC = "SatPurple-";
        public static string LUMINANCE_PURPLE_DEC = "LumPurple-";
        public static string HUE_MAGENTA_DEC = "HueMagenta-";
        public static string SATURATION_MAGENTA_DEC = "SatMagenta-";
        public static string LUMINANCE_MAGENTA_DEC = "LumMagenta-";
        public static string CROP_DEC = "Crop-";

        /// <summary>
        /// For contrast the three forms are 'Contrast+', 'Contrast-' and 'Contrast0:0'. A field is
        /// found by adding the suffix _INC, _DEC or _RESET to the same stem, and all three groups
        /// hold the same 35 adjustments.
        /// </summary>
        public static string CONTRAST_RESET = "Contrast0:0";
        public static string TEMP_RESET = "Temp0:0";
        public static string SHADOWS_RESET = "Shadows0:0";
        public static string WHITES_RESET = "Whites0:0";
        public static string BLACKS_RESET = "Blacks0:0";
        public static string HIGHLIGHTS_RESET = "Highligths0:0";
        public static string EXPOSURE_RESET = "Exposure0:0";
        public static string CLARITY_RESET = "Clarity0:0";
        public static string VIBRANCE_RESET = "Vibrance0:0";
        public static string SATURATION_RESET = "Saturation0:0";
        public static string HUE_RED_RESET = "HueRed0:0";
        public static string SATURATION_RED_RESET = "SatRed0:0";
        public static string LUMINANCE_RED_RESET = "LumRed0:0";
        public static string HUE_ORANGE_RESET = "HueOrange0:0";
        public static string SATURATION_ORANGE_RESET = "SatOrange0:0";
        public static string LUMINANCE_ORANGE_RESET = "LumOrange0:0";
        public static string HUE_YELLOW_RESET = "HueYellow0:0";
        public static string SATURATION_YELLOW_RESET = "SatYellow0:0";
        public static string LUMINANCE_YELLOW_RESET = "LumYellow0:0";
        public static string HUE_GREEN_RESET = "HueGreen0:0";
        public static string SATURATION_GREEN_RESET = "SatGreen0:0";
        public static string LUMINANCE_GREEN_RESET = "LumGreen0:0";
        public static string HUE_AQUA_RESET = "HueAqua0:0";
        public static string SATURATION_AUQA_RESET = "SatAqua0:0";
        public static string LUMINANCE_AQUA_RESET = "LumAqua0:0";
        public static string HUE_BLUE_RESET = "HueBlue0:0";
        public static string SATURATION_BLUE_RESET = "SatBlue0:0";
        public static string LUMINANCE_BLUE_RESET = "LumBlue0:0";
        public static string HUE_PURPLE_RESET = "HuePurple0:0";
        public static string SATURATION_PURPLE_RESET = "SatPurple0:0";
        public static string LUMINANCE_PURPLE_RESET = "LumPurple0:0";
        public static string HUE_MAGENTA_RESET = "HueMagenta0:0";
        public static string SATURATION_MAGENTA_RESET = "SatMagenta0:0";
        public static string LUMINANCE_MAGENTA_RESET = "LumMagenta0:0";
        public static string CROP_RESET = "Crop0:0";

        /// <summary>
        /// Three selectors, one per FLAGS bit, next to the SELECT_HUE, SELECT_SATURATION and
        /// SELECT_LUMINANCE buttons in BUTTON_PHYSICAL.
        /// </summary>
        public static string SELECT_HUE = "Hue:0";
        public static string SELECT_SATTURATION = "Sat:0";
        public static string SELECT_LUMINANCE = "Lum:0";

        /// <summary>
        /// Six ratings, 0 to 5, while BUTTON_PHYSICAL has only STAR_1 to STAR_5, so no button
        /// number leads to RATING_0.
        /// </summary>
        public static string RATING_0 = "Rate0:0";
        public static string RATING_1 = "Rate1:0";
        public static string RATING_2 = "Rate2:0";
        public static string RATING_3 = "Rate3:0";
        public static string RATING_4 = "Rate4:0";
        public static string RATING_5 = "Rate5:0";

        /// <summary>
        /// Each single action is a word followed by ':0', like the selectors and ratings above.
        /// </summary>
        public static string UNDO = "Undo:0";
        public static string REDO = "Redo:0";
        public static string NAVIGATION_RIGHT = "Right:0";
        public static string NAVIGATION_LEFT = "Left:0";
        public static string NAVIGATION_UP = "Up:0";
        public static string NAVIGATION_DOWN = "Down:0";
        public static string BLACK_WHITE = "BW:0";
        public static string COPY = "Copy:0";
        public static string PASTE = "Paste:0";
        public static string PICK = "Pick:0";
        /// <summary>
        /// Zoom:0 and Full:0 are separate commands, matching the separate ZOOM and FULLSCREEN
        /// buttons in BUTTON_PHYSICAL.
        /// </summary>
        public static string ZOOM_TOGGLE = "Zoom:0";
        public static string ZOOM_FULLSCREEN = "Full:0";
        public static string COMARE_BEVOR = "Bevor:0";
        public static string MODULE_DEVELOP = "Devel:0";
        public static string MODULE_GRID = "Grid:0";

    }
}
