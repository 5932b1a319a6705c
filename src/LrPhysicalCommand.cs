/*
 * Turns a string of fixed four-character codes into a list of LrPhysicalCommand objects, one per
 * valid code, each naming an encoder turn or a button press. Encode cuts the input into
 * four-character chunks. It reads each chunk's first character as the control kind and Fn mode,
 * the second as direction and flags, and the last two as a decimal value. A chunk that fails any
 * test is dropped without notice, while a short final chunk throws and loses the whole result.
 * ToString renders a parsed command as multi-line text.
 */
using System.Collections.Generic;

namespace LR_USB
{
    /// <summary>
    /// Plain result record filled by Encode. All fields are public and mutable, and only the fields
    /// that apply to the command's kind are set, so a button keeps the default encoder_physical and
    /// an encoder keeps the default button_physical.
    /// </summary>
    class LrPhysicalCommand
    {
        /// <summary>
        /// Encode sets a single flag, chosen by the second code character: A gives HUE, B
        /// SATURATION, C LUMINANCE and any other letter NONE.
        /// </summary>
        public FLAGS flags;
        public ENCODER_PHYSICAL encoder_physical;
        /// <summary>
        /// Set only for encoders; a button keeps the default UP.
        /// </summary>
        public ENCODER_DIRECTION encoder_direction; 
        public BUTTON_PHYSICAL button_physical;
        /// <summary>
        /// Encode sets exactly one of isButton and isEncoder to true on every command it returns.
        /// </summary>
        public bool isButton = false;
        public bool isEncoder = false;
        /// <summary>
        /// Two-digit decimal from the last two characters, 0 to 99. For a button it is also the
        /// button number that picked button_physical.
        /// </summary>
        public int encoder_value = 0;
        /// <summary>
        /// True when the first code character is lower case (a–s or t).
        /// </summary>
        public bool isFnMode = false;
        /// <summary>
        /// The four-character chunk this command was parsed from.
        /// </summary>
        public string raw_commmand = "";

        /// <summary>
        /// Members are in the order of the code letters A to S, so A is CONTRAST and S is CROP.
        /// </summary>
        public enum ENCODER_PHYSICAL
        {
            CONTRAST,
            SHADOWS,
            BLACKS,
            WHITES,
            HIGHLIGHTS,
            EXPOSURE,
            CLARITY,
            VIBRANCE,
            SATURATION,
            RED,
            ORANGE,
            YELLOW,
            GREEN,
            AQUA,
            BLUE,
            PURPLE,
            MAGENTA,
            PROGRAMMABLE,
            CROP,
        };

        /// <summary>
        /// Chosen from the case of the second code character: upper case gives UP, lower case DOWN;
        /// UP is the first member and so also the default.
        /// </summary>
        public enum ENCODER_DIRECTION
        {
            UP,
            DOWN,
        }
        /// <summary>
        /// Listed in button-number order: the member at index n is chosen by value n + 1, so 01
        /// gives ENCODER_CONTRAST, 20 gives UNDO and 42 gives DEVELOP.
        /// </summary>
        public enum BUTTON_PHYSICAL
        {
            ENCODER_CONTRAST,
            ENCODER_SHADOWS,
            ENCODER_BLACKS,
            ENCODER_WHITES,
            ENCODER_HIGHLIGHTS,
            ENCODER_EXPOSURE,
            ENCODER_CLARITY,
            ENCODER_VIBRANCE,
            ENCODER_SATURATION,
            ENCODER_RED,
            ENCODER_ORANGE,
            ENCODER_YELLOW,
            ENCODER_GREEN,
            ENCODER_AQUA,
            ENCODER_BLUE,
            ENCODER_PURPLE,
            ENCODER_MAGENTA,
            ENCODER_PROGRAMMABLE,
            ENCODER_CROP,

            UNDO,
            REDO,
            FULLSCREEN,
            COLOR_BW,
            SELECT_HUE,
            SELECT_SATURATION,
            SELECT_LUMINANCE,
            STAR_1,
            STAR_2,
            STAR_3,
            STAR_4,
            STAR_5,
            COPY,
            PASTE,
            FN,
            PICK,
            ZOOM,
            RIGHT,
            LEFT,
            UP,
            DOWN,
            BEFORE_AFTER,
            DEVELOP,
        };

        /// <summary>
        /// Values are powers of two, so they can be combined with |, though Encode stores only one
        /// at a time.
        /// </summary>
        [System.Flags]
        public enum FLAGS
        {
            NONE = 0x0,
            HUE = 0x1,
            SATURATION = 0x2,
            LUMINANCE = 0x4
        };

        /// <summary>
        /// Returns the commands in input order; an empty string yields an empty list, and a null
        /// cmd throws at cmd.Length. Input must be a whole number of four-character codes:
        /// 'Ab05tx07' gives two commands, while 'Ab05T' throws after the first chunk, so no list is
        /// returned.
        /// </summary>
        public static List<LrPhysicalCommand> Encode(string cmd)
        {
            // Collects only the chunks that pass every check, in the order they appear in cmd.
            List<LrPhysicalCommand> cmds = new List<LrPhysicalCommand>();

        
            List<string> splitted_string = new List<string>();

            // Starts a new chunk at every index divisible by four, so indices 0–3 form the first
            // chunk and 4–7 the second, and the last chunk holds the 1 to 4 leftover characters.
            for (int i = 0; i < cmd.Length; i++)
            {
                
                if (i % 4 == 0)
                {
                    splitted_string.Add(string.Empty);
                }

                // Always true here, since the first iteration adds a chunk before this test.
                if (splitted_string.Count != 0)
                {
                    splitted_string[splitted_string.Count - 1] += cmd[i].ToString();
                }
            }

            foreach(string s in splitted_string)
            {
                char[] char_arr = s.ToCharArray();
                // Only the final chunk can be shorter than four, and that chunk reaches the throw
                // below.
                if (char_arr.Length == 4)
                {
                    // A fresh object per chunk, so no field carries over from the previous code.
                    LrPhysicalCommand cmd_interpreted = new LrPhysicalCommand();
                    // Any failed check sets bypass, and the chunk is then dropped instead of
                    // added. The later checks still run on the partial data but cannot undo it.
                    bool bypass = false;

                    // Ist Encoder, Button oder FnMode?
                    if (char.IsLetter(char_arr[0]))
                    {

                        // Upper-case A–S mean an encoder turn and lower-case a–s the same encoder
                        // in Fn mode; T means a button and t a button in Fn mode. A letter outside
                        // these sets none of the kind fields, and the chunk is rejected further
                        // down.
                        if(char_arr[0] >= 'A' && char_arr[0] <= 'S')
                        {
                            cmd_interpreted.isEncoder = true;
                            cmd_interpreted.isButton = false;
                            cmd_interpreted.isFnMode = false;
                        }else if (char_arr[0] >= 'a' && char_arr[0] <= 's')
                        {
                            cmd_interpreted.isEncoder = true;
                            cmd_interpreted.isButton = false;
                            cmd_interpreted.isFnMode = true;
                        }else if(char_arr[0] == 'T')
                        {
                            cmd_interpreted.isEncoder = false;
                            cmd_interpreted.isButton = true;
                            cmd_interpreted.isFnMode = false;
                        }
                        else if (char_arr[0] == 't')
                        {
                            cmd_interpreted.isEncoder = false;
                            cmd_interpreted.isButton = true;
                            cmd_interpreted.isFnMode = true;
                        }

                    }else
                    {
                        // A non-letter in first position, as in '1b05', rejects the chunk.
                        bypass = true;
                    }

                    // Flags
                    if (char.IsLetter(char_arr[1]))
                    {
                        // For encoders, the case of the second character gives the direction:
                        // 'AB05' turns contrast UP and 'Ab05' turns it DOWN.
                        if (cmd_interpreted.isEncoder && char.IsUpper(char_arr[1])) cmd_interpreted.encoder_direction = ENCODER_DIRECTION.UP;
                        if (cmd_interpreted.isEncoder && char.IsLower(char_arr[1]))cmd_interpreted.encoder_direction = ENCODER_DIRECTION.DOWN;
    
                        // Case is ignored for the flags, so 'b' and 'B' both give SATURATION.
                        // Buttons get flags too, but no direction.
                        switch (char.ToUpper(char_arr[1]))
                        {
                            case 'A':
                                cmd_interpreted.flags = FLAGS.HUE;
                                break;

                            case 'B':
                                cmd_interpreted.flags = FLAGS.SATURATION;
                                break;

                            case 'C':
                                cmd_interpreted.flags = FLAGS.LUMINANCE;
                                break;

                            default:
                                cmd_interpreted.flags = FLAGS.NONE;
                                break;
                        }


                    }else
                    {
                        // A digit or symbol as second character, as in 'A105', rejects the chunk.
                        bypass = true;
                    }


                    // Wert
                    if (char.IsDigit(char_arr[2]) && char.IsDigit(char_arr[3]))
                    {
                        // Joins the two digit characters and parses them, so '0','7' gives 7 and
                        // '4','2' gives 42.
                        int value = System.Convert.ToInt32(char_arr[2].ToString() + char_arr[3].ToString());
                        // Stored only once the value parses, a check every kept command has
                        // passed.
                        cmd_interpreted.raw_commmand = s;
                        cmd_interpreted.encoder_value = value;


                        // Einstellung

                        switch (char.ToUpper(char_arr[0]))
                        {
                            case 'A':
                                // Encoder letters A–S map one-to-one onto ENCODER_PHYSICAL in
                                // declaration order, and any value from 00 to 99 is accepted for
                                // them.
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.CONTRAST;
                                break;

                            case 'B':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.SHADOWS;
                                break;

                            case 'C':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.BLACKS;
                                break;

                            case 'D':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.WHITES;
                                break;

                            case 'E':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.HIGHLIGHTS;
                                break;

                            case 'F':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.EXPOSURE;
                                break;

                            case 'G':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.CLARITY;
                                break;

                            case 'H':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.VIBRANCE;
                                break;

                            case 'I':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.SATURATION;
                                break;

                            case 'J':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.RED;
                                break;

                            case 'K':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.ORANGE;
                                break;

                            case 'L':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.YELLOW;
                                break;

                            case 'M':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.GREEN;
                                break;

                            case 'N':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.AQUA;
                                break;

                            case 'O':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.BLUE;
                                break;

                            case 'P':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.PURPLE;
                                break;

                            case 'Q':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.MAGENTA;
                                break;

                            case 'R':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.PROGRAMMABLE;
                                break;

                            case 'S':
                                cmd_interpreted.encoder_physical = ENCODER_PHYSICAL.CROP;
                                break;

                            // Button codes use the value as the button number, and unlike encoders
                            // only 1 to 42 are valid.
                            case 'T':
                                switch (value)
                                {
                                    case 1:
                                        // Values 1–19 select the press of the matching encoder, in
                                        // the same order as the letters A–S.
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_CONTRAST;
                                        break;

                                    case 2:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_SHADOWS;
                                        break;

                                    case 3:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_BLACKS;
                                        break;

                                    case 4:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_WHITES;
                                        break;

                                    case 5:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_HIGHLIGHTS;
                                        break;

                                    case 6:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_EXPOSURE;
                                        break;

                                    case 7:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_CLARITY;
                                        break;

                                    case 8:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_VIBRANCE;
                                        break;

                                    case 9:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_SATURATION;
                                        break;

                                    case 10:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_RED;
                                        break;

                                    case 11:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_ORANGE;
                                        break;

                                    case 12:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_YELLOW;
                                        break;

                                    case 13:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_GREEN;
                                        break;

                                    case 14:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_AQUA;
                                        break;

                                    case 15:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_BLUE;
                                        break;

                                    case 16:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_PURPLE;
                                        break;

                                    case 17:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_MAGENTA;
                                        break;

                                    case 18:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_PROGRAMMABLE;
                                        break;

                                    case 19:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ENCODER_CROP;
                                        break;

                                    // Values 20 and up are the standalone buttons; 27–31 are
                                    // STAR_1 to STAR_5.
                                    case 20:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.UNDO;
                                        break;

                                    case 21:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.REDO;
                                        break;

                                    case 22:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.FULLSCREEN;
                                        break;

                                    case 23:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.COLOR_BW;
                                        break;

                                    case 24:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.SELECT_HUE;
                                        break;

                                    case 25:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.SELECT_SATURATION;
                                        break;

                                    case 26:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.SELECT_LUMINANCE;
                                        break;

                                    case 27:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.STAR_1;
                                        break;

                                    case 28:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.STAR_2;
                                        break;

                                    case 29:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.STAR_3;
                                        break;

                                    case 30:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.STAR_4;
                                        break;

                                    case 31:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.STAR_5;
                                        break;

                                    case 32:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.COPY;
                                        break;

                                    case 33:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.PASTE;
                                        break;

                                    case 34:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.FN;
                                        break;

                                    case 35:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.PICK;
                                        break;

                                    case 36:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.ZOOM;
                                        break;

                                    case 37:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.RIGHT;
                                        break;

                                    case 38:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.LEFT;
                                        break;

                                    case 39:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.UP;
                                        break;

                                    case 40:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.DOWN;
                                        break;

                                    case 41:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.BEFORE_AFTER;
                                        break;

                                    case 42:
                                        cmd_interpreted.button_physical = BUTTON_PHYSICAL.DEVELOP;
                                        break;

                                    // Button numbers 0 and 43–99 match no button and reject the
                                    // chunk.
                                    default:
                                        bypass = true;
                                        break;

                                }

                                // Leaves the outer switch; bypass may already be true from the
                                // inner default.
                                break;

                            // First letters past T, such as 'U' or 'z', land here because the kind
                            // checks above left them unmarked.
                            default:
                                bypass = true;
                                break;
                        }
                    }else
                    {
                        bypass = true;
                    }

                    // Every kept command is an encoder or a button, since bypass stays false only
                    // for first letters A–T or a–t.
                    if (!bypass)
                    {
                        cmds.Add(cmd_interpreted);
                    }
                }else
                {
                    // Throwing here discards the commands already collected from earlier chunks,
                    // and the caller receives no list.
                    throw new System.Exception("Befehl ungültig");
                }
            }

            return cmds;
        }

        /// <summary>
        /// Encoder text shows the encoder, value, Fn mode and flags but not encoder_direction;
        /// button text leaves out the value.
        /// </summary>
        public override string ToString()
        {
            // Tested first, though Encode never sets both kind fields.
            if (isEncoder)
                return $"Physical Encoder: {encoder_physical}\nValue: {encoder_value}\nFN Mode Enabled: {isFnMode}\nFlags: {flags}";

            if (isButton)
                return $"Physical Button: {button_physical}\nFN Mode Enabled: {isFnMode}\nFlags: {flags}";

            // Reached only for an instance that Encode did not fill, since every command Encode
            // returns has isEncoder or isButton set.
            return "Not encoded yet";

        }
    }

    


}
