/*
 * Translates input events from a hardware control surface, each an LrPhysicalCommand, into the
 * command strings that the Lightroom plugin reads. The list overload walks its input in order and
 * hands each element to the single-command overload, so the output matches the input one for one.
 * The single-command overload first handles button presses by switching on the physical button. It
 * then handles encoder turns by switching on the physical encoder and appending a colon and the
 * turn amount to an increment or decrement command. Inputs with no mapping yield an empty string
 * or throw a plain Exception, and that exception also ends any list mapping in progress.
 */
using System;
using System.Collections.Generic;

namespace LR_USB
{
    /// <summary>
    /// Holds no state. Both overloads are static and read only the fields of the command passed in,
    /// so calls from different threads or callers cannot affect one another through this class.
    /// </summary>
    class LrMapCommand
    {
        /// <summary>
        /// Method maps List of physical commands to list of keystrokes/commands understandable by the Lightroom Plugin
        /// </summary>
        /// <param name="phyicalCMD">List of physical Commands</param>
        /// <returns></returns>
        public static List<String> mapPhsyicalCommand(List<LrPhysicalCommand> phyicalCMD)
        {
            // Created empty, so an empty input list returns an empty output list rather than null.
            // A null input list fails in the foreach below before anything is returned.
            List<String> result = new List<string>();
            // Walks the input in its own order, so index i of the result always belongs to index i
            // of the input. An exception thrown for one element leaves this method at once. The
            // partially built list is never returned, and elements after the failing one are never
            // mapped, so one unmappable command discards the whole batch.
            foreach(LrPhysicalCommand phyCMD in phyicalCMD)
            {
                // The argument's static type is LrPhysicalCommand, so overload resolution picks
                // the single-command method here, not a recursive call on the list. Commands with
                // no mapping still add an entry, the empty string, so the result can hold empty
                // entries that callers receive alongside real commands.
                result.Add(mapPhsyicalCommand(phyCMD));
            }
            // Has the same count as the input. Entries may be empty strings, for example for an FN
            // button press or a colour press whose flags match none of the three colour
            // categories.
            return result;
        }

        /// <summary>
        /// Method maps physical Command to a Keystroke/command understandable by the LIghtroom Plugin
        /// </summary>
        /// <param name="cmd">Physical Commands</param>
        /// <returns></returns>
        public static String mapPhsyicalCommand(LrPhysicalCommand cmd)
        {
            // Starts as the empty string, and that is what is returned whenever no branch below
            // assigns. This happens for an FN button press, an event that is neither button nor
            // encoder, an enum value with no case, a colour flag that is not hue, luminance or
            // saturation, or an encoder direction other than UP or DOWN.
            String result = "";

            /* map undefined buttons to actions */
            if (cmd.isButton)
            {
                // Switches on which physical control was pressed. There is no default branch, so
                // any BUTTON_PHYSICAL value without a case here leaves the switch with result
                // still empty and raises no error.
                switch (cmd.button_physical)
                {
                    // Pressing the contrast encoder's knob maps to a contrast reset. This case and
                    // the other single-slider encoder presses after it share one shape. The plain
                    // press gives the matching reset command, and a press in FN mode throws, so FN
                    // has no action for them.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_CONTRAST:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.CONTRAST_RESET;
                        else
                        {
                            // The message embeds cmd.ToString(), so the exception text shows
                            // however that method renders the offending command. The thrown type
                            // is the base Exception, so a caller can tell this failure apart from
                            // others only by catching broadly and reading the message.
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        // Leaves the switch. Control then reaches the encoder check, which changes
                        // result only if isEncoder is also set on the same command.
                        break;
                    // Shadows knob press follows the contrast pattern: SHADOWS_RESET is the only
                    // value this case can produce, and FN mode ends the call with an exception.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_SHADOWS:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.SHADOWS_RESET;
                        else
                        {
                            // To give this button an FN action, replace this throw with an
                            // assignment to result. The break after the block already ends the
                            // case, so nothing else in the method needs to change.
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Blacks knob press maps to BLACKS_RESET outside FN mode. Like the other tone
                    // controls, it reads neither flags nor the encoder fields, so only isButton,
                    // button_physical and isFnMode affect this outcome.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_BLACKS:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.BLACKS_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Whites knob press maps to WHITES_RESET. Blacks, whites, highlights and
                    // shadows each have their own case, so each can be reset separately.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_WHITES:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.WHITES_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Highlights knob press maps to HIGHLIGHTS_RESET in normal mode. FN mode
                    // throws with the same message text as every other FN failure in this switch,
                    // so the message tells these cases apart only through cmd.ToString().
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_HIGHLIGHTS:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.HIGHLIGHTS_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Exposure knob press maps to EXPOSURE_RESET. The turn of the same knob is
                    // handled by the EXPOSURE case in the encoder switch, which uses a separate
                    // enum, ENCODER_PHYSICAL, not BUTTON_PHYSICAL.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_EXPOSURE:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.EXPOSURE_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Clarity knob press maps to CLARITY_RESET outside FN mode and throws inside
                    // it.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_CLARITY:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.CLARITY_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Vibrance knob press maps to VIBRANCE_RESET, with the same FN rule as the
                    // other single-slider knobs.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_VIBRANCE:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.VIBRANCE_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // This is the global saturation reset, chosen by the button alone. The
                    // colour-specific saturation resets below are chosen by the colour button plus
                    // the SATURATION flag, so pressing this knob never resets a single colour's
                    // saturation.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_SATURATION:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.SATURATION_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Colour knob presses depend on cmd.flags as well as on the button. The same
                    // red knob resets red's hue, luminance or saturation depending on which of
                    // those three flag values the command carries.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_RED:
                        if (!cmd.isFnMode)
                        {
                            // The chain tests flags for equality, so exactly one of the three
                            // values must be set. A flags value equal to none of them matches no
                            // branch and returns the empty string without an exception. For
                            // example, flags equal to LUMINANCE fails the HUE test and returns
                            // LUMINANCE_RED_RESET.
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_RED_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_RED_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_RED_RESET;
                        }
                        else
                        {
                            // In contrast to an unknown flag, FN mode here is a hard failure: it
                            // throws before flags is even examined.
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Orange knob press uses the same three-way flag choice as red, picking among
                    // the orange hue, luminance and saturation reset constants.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_ORANGE:
                        if (!cmd.isFnMode)
                        {
                            // Tested in the order hue, luminance, saturation. The values are
                            // mutually exclusive under equality, so the order does not change the
                            // outcome.
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_ORANGE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_ORANGE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_ORANGE_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Yellow knob press repeats the flag choice with the yellow reset constants.
                    // FN mode throws.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_YELLOW:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_YELLOW_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_YELLOW_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_YELLOW_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Green knob press repeats the flag choice with the green reset constants.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_GREEN:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_GREEN_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_GREEN_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_GREEN_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Aqua knob press picks HUE_AQUA_RESET, LUMINANCE_AQUA_RESET or
                    // SATURATION_AUQA_RESET by flags. The names are used exactly as
                    // LrPluginCommand declares them.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_AQUA:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_AQUA_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_AQUA_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_AUQA_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Blue knob press repeats the flag choice with the blue reset constants.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_BLUE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_BLUE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_BLUE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_BLUE_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Purple knob press repeats the flag choice with the purple reset constants.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_PURPLE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_PURPLE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_PURPLE_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_PURPLE_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Magenta knob press is the last of the eight colour cases, which run red,
                    // orange, yellow, green, aqua, blue, purple, magenta. Each case has the same
                    // structure, so a new colour would copy this block with its own constants.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_MAGENTA:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE)
                                result = LrPluginCommand.HUE_MAGENTA_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE)
                                result = LrPluginCommand.LUMINANCE_MAGENTA_RESET;
                            else if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION)
                                result = LrPluginCommand.SATURATION_MAGENTA_RESET;
                        }
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // The programmable encoder's press has no mapping in either mode. Both
                    // branches throw the same message, so any press of it ends the call, and any
                    // list mapping around it, with an exception.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_PROGRAMMABLE:
                        if (!cmd.isFnMode)
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        else
                        {
                            // Both paths of the if throw, so the end of this case section cannot
                            // be reached. That is why it needs no break, and why control cannot
                            // fall into the crop case below.
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }
                    // Crop knob press maps to CROP_RESET. Like the other single-slider knobs, it
                    // throws in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_CROP:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.CROP_RESET;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Undo and the keys after it are dedicated buttons, not encoder knobs, but
                    // they keep the same rule: one command outside FN mode and an exception inside
                    // it.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.UNDO:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.UNDO;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Redo maps to REDO outside FN mode. It pairs with UNDO above, and both throw
                    // in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.REDO:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.REDO;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Maps to ZOOM_FULLSCREEN. A separate ZOOM button further down maps to
                    // ZOOM_TOGGLE, so the two zoom commands come from different physical buttons,
                    // not from FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.FULLSCREEN:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.ZOOM_FULLSCREEN;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }
                        break;
                    // The colour / black-and-white button maps to BLACK_WHITE in normal mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.COLOR_BW:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.BLACK_WHITE;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // The three SELECT buttons send selection commands named after the hue,
                    // saturation and luminance categories that also appear in FLAGS. This method
                    // keeps no record of which one was chosen, because the class holds no state.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.SELECT_HUE:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.SELECT_HUE;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Saturation selection maps to the constant SELECT_SATTURATION, used exactly
                    // as LrPluginCommand declares it. FN mode throws.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.SELECT_SATURATION:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.SELECT_SATTURATION;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Luminance selection completes the trio of selection buttons. FN mode throws
                    // here too.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.SELECT_LUMINANCE:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.SELECT_LUMINANCE;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // The star buttons are among the few with a defined FN mode. Outside it, each
                    // sets the rating matching its number. In FN mode, every star button sends
                    // RATING_0 instead. For example, STAR_3 gives RATING_3 normally and RATING_0
                    // in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.STAR_1:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.RATING_1;
                        else
                            result = LrPluginCommand.RATING_0;
                        
                        // Reached in both modes, because neither branch of the star cases throws.
                        break;
                    // Two stars: RATING_2 normally and RATING_0 in FN mode, the same zero rating
                    // that every star button sends in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.STAR_2:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.RATING_2;
                        else
                            result = LrPluginCommand.RATING_0;
                        
                        break;
                    // Three stars: RATING_3 normally and RATING_0 in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.STAR_3:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.RATING_3;
                        else
                            result = LrPluginCommand.RATING_0;
                      
                        break;
                    // Four stars: RATING_4 normally and RATING_0 in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.STAR_4:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.RATING_4;
                        else
                            result = LrPluginCommand.RATING_0;
                     
                        break;
                    // Five stars, the highest rating mapped here: RATING_5 normally and RATING_0
                    // in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.STAR_5:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.RATING_5;
                        else
                            result = LrPluginCommand.RATING_0;
                      
                        break;
                    // Copy and paste form a pair. COPY and PASTE each map to one plugin command,
                    // and both throw in FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.COPY:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.COPY;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Paste maps to PASTE outside FN mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.PASTE:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.PASTE;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // No assignment happens here, so an FN press returns the empty string and, in
                    // the list overload, leaves an empty entry at its position. FN matters only
                    // through the isFnMode field that other commands carry.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.FN:  /* just ignore FN button, we only need it somehow for reading inputs */
                        break;

                    // Pick maps to PICK in normal mode. FN mode throws.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.PICK:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.PICK;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // Zoom toggle, distinct from the FULLSCREEN button above. FN mode throws.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.ZOOM:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.ZOOM_TOGGLE;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // The four navigation buttons never read isFnMode, so they give the same
                    // command in both modes and are the only button cases with a real mapping that
                    // can never throw.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.RIGHT:
                        result = LrPluginCommand.NAVIGATION_RIGHT;
                            break;
                    // Left arrow maps to NAVIGATION_LEFT whatever the mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.LEFT:
                        result = LrPluginCommand.NAVIGATION_LEFT;
                        break;
                    // Up arrow maps to NAVIGATION_UP whatever the mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.UP:
                        result = LrPluginCommand.NAVIGATION_UP;
                        break;
                    // Down arrow maps to NAVIGATION_DOWN whatever the mode.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.DOWN:
                        result = LrPluginCommand.NAVIGATION_DOWN;
                        break;
                    // Before/after maps to the plugin constant COMARE_BEVOR, used exactly as
                    // LrPluginCommand declares it. FN mode throws.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.BEFORE_AFTER:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.COMARE_BEVOR;
                        else
                        {
                            throw new Exception("FN Mode not defined for Command " + cmd.ToString());
                        }

                        break;
                    // DEVELOP switches between two modules. A plain press sends MODULE_DEVELOP,
                    // and a press in FN mode sends MODULE_GRID, so one physical button covers
                    // both.
                    case LrPhysicalCommand.BUTTON_PHYSICAL.DEVELOP:
                        if (!cmd.isFnMode)
                            result = LrPluginCommand.MODULE_DEVELOP;
                        else
                            result = LrPluginCommand.MODULE_GRID;
                        // This is the last button case. A button press does not return early, so
                        // after the switch control always reaches the encoder check below.
                        break;
                         
                }

            }

            /* map encoder actions to actions */
            if (cmd.isEncoder)
            {
                // This check does not depend on the button block. If a command had both isButton
                // and isEncoder set, a matching encoder case here would overwrite the button
                // result, and a throwing encoder case would discard it. As in the button switch,
                // there is no default branch.
                switch (cmd.encoder_physical)
                {
                    // Contrast turn: the direction picks the increment or decrement constant, and
                    // the turn amount follows a colon. For example, with encoder_value 3 and
                    // direction DOWN, the result is the text of CONTRAST_DEC followed by ":3".
                    case LrPhysicalCommand.ENCODER_PHYSICAL.CONTRAST:
                        if(!cmd.isFnMode)
                        {
                            // These are two separate ifs, not else-if. Since encoder_direction
                            // holds a single value, at most one of them assigns. A direction that
                            // is neither UP nor DOWN assigns nothing, so the method returns the
                            // empty string.
                            if(cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CONTRAST_INC + ":" + cmd.encoder_value;
                            if(cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CONTRAST_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            // The FN branch builds exactly the same strings as the plain branch,
                            // so a contrast turn in FN mode gives the same result as a plain turn.
                            // To give FN its own meaning, edit only this block.
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CONTRAST_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CONTRAST_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Shadows turn builds SHADOWS_INC or SHADOWS_DEC, then ":" and the value,
                    // identically in both modes.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.SHADOWS:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SHADOWS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SHADOWS_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SHADOWS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SHADOWS_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Blacks turn builds BLACKS_INC or BLACKS_DEC with the appended value. Unlike
                    // the button press, FN mode never throws for a turn.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.BLACKS:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.BLACKS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.BLACKS_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.BLACKS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.BLACKS_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Whites turn builds WHITES_INC or WHITES_DEC with the appended value. The
                    // encoder_value text goes in unchanged, so a value of 0 still produces a
                    // command ending in ":0".
                    case LrPhysicalCommand.ENCODER_PHYSICAL.WHITES:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.WHITES_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.WHITES_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.WHITES_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.WHITES_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Highlights turn builds HIGHLIGHTS_INC or HIGHLIGHTS_DEC with the appended
                    // value.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.HIGHLIGHTS:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HIGHLIGHTS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HIGHLIGHTS_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HIGHLIGHTS_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HIGHLIGHTS_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Exposure turn. Any scaling of encoder_value is left to the plugin, because
                    // this method only appends the number as text. With value 5 and direction UP,
                    // the result is EXPOSURE_INC's text plus ":5".
                    case LrPhysicalCommand.ENCODER_PHYSICAL.EXPOSURE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.EXPOSURE_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.EXPOSURE_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.EXPOSURE_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.EXPOSURE_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Clarity turn builds CLARITY_INC or CLARITY_DEC with the appended value in
                    // both modes.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.CLARITY:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CLARITY_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CLARITY_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CLARITY_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CLARITY_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Vibrance turn builds VIBRANCE_INC or VIBRANCE_DEC with the appended value in
                    // both modes.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.VIBRANCE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.VIBRANCE_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.VIBRANCE_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.VIBRANCE_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.VIBRANCE_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Global saturation turn, chosen by the encoder alone. The per-colour
                    // saturation turns below need the SATURATION flag on a colour encoder instead.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.SATURATION:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // The programmable encoder throws for every turn, whatever the direction,
                    // value or mode. Unlike the button errors, this message does not include
                    // cmd.ToString(), so the exception text does not identify the command.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.PROGRAMMABLE:
                        throw new Exception("nothing defined for the programmable encoder");
                    // Crop turn builds CROP_INC or CROP_DEC with the appended value, the same in
                    // both modes.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.CROP:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CROP_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CROP_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.CROP_INC + ":" + cmd.encoder_value;
                            if (cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.CROP_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Colour encoders combine three inputs. Flags picks hue, saturation or
                    // luminance, direction picks increase or decrease, and the value is appended.
                    // For example, flags SATURATION, direction UP and value 2 give
                    // SATURATION_RED_INC followed by ":2".
                    case LrPhysicalCommand.ENCODER_PHYSICAL.RED:
                        if (!cmd.isFnMode)
                        {
                            // These are six independent ifs, each testing both flags and
                            // direction. At most one can match a given command, so their order
                            // does not affect the result. A flags value or direction outside the
                            // tested ones leaves result empty.
                            if(cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_RED_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_RED_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_RED_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            // The FN branch repeats the six tests with identical constants, so red
                            // behaves the same in both modes.
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_RED_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_RED_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_RED_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_RED_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Orange turn applies the same six flag and direction tests with the orange
                    // constants.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.ORANGE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_ORANGE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_ORANGE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_ORANGE_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_ORANGE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_ORANGE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_ORANGE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_ORANGE_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Yellow turn applies the same six tests with the yellow constants.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.YELLOW:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_YELLOW_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_YELLOW_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_YELLOW_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_YELLOW_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_YELLOW_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_YELLOW_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_YELLOW_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Green turn applies the same six tests with the green constants.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.GREEN:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_GREEN_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_GREEN_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_GREEN_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_GREEN_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_GREEN_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_GREEN_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_GREEN_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Aqua turn applies the same six tests. The saturation pair uses
                    // SATURATION_AUQA_INC and SATURATION_AUQA_DEC exactly as LrPluginCommand
                    // declares them.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.AQUA:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_AQUA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_AQUA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_AUQA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_AUQA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_AQUA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_AQUA_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_AQUA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_AQUA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_AUQA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_AUQA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_AQUA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_AQUA_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Blue turn applies the same six tests with the blue constants.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.BLUE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_BLUE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_BLUE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_BLUE_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_BLUE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_BLUE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_BLUE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_BLUE_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Purple turn applies the same six tests with the purple constants.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.PURPLE:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_PURPLE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_PURPLE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_PURPLE_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_PURPLE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_PURPLE_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_PURPLE_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_PURPLE_DEC + ":" + cmd.encoder_value;
                        }
                        break;
                    // Magenta turn is the last colour encoder. It applies the same six tests,
                    // identical in both modes.
                    case LrPhysicalCommand.ENCODER_PHYSICAL.MAGENTA:
                        if (!cmd.isFnMode)
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_MAGENTA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_MAGENTA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_MAGENTA_DEC + ":" + cmd.encoder_value;
                        }
                        else
                        {
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.HUE_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.HUE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.HUE_MAGENTA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.SATURATION_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.SATURATION && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.SATURATION_MAGENTA_DEC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.UP)
                                result = LrPluginCommand.LUMINANCE_MAGENTA_INC + ":" + cmd.encoder_value;
                            if (cmd.flags == LrPhysicalCommand.FLAGS.LUMINANCE && cmd.encoder_direction == LrPhysicalCommand.ENCODER_DIRECTION.DOWN)
                                result = LrPluginCommand.LUMINANCE_MAGENTA_DEC + ":" + cmd.encoder_value;
                        }
                        break;

                }
            }

            // Returns whatever the last assignment left: a button mapping, an encoder mapping, or
            // the empty string when neither switch assigned. An exception from either switch ends
            // the method before this line, so callers never receive a partial string.
            return result;
        }
    }
}
