/*
 * Tests how panel code strings become plugin commands, and how received bytes are cut into codes.
 * LrPhysicalCommand.Encode splits a string into four-character chunks: a control letter whose case
 * sets fn mode, a second letter that gives the flag or the turn direction, and two digits.
 * LrMapCommand then turns each chunk into a command string. LrUsb keeps an unfinished tail of
 * received bytes from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace LR_USB.Tests
{
    public class EncodeTests
    {
        /// <summary>
        /// Runs both stages in order, decoding and then mapping, so a test sees the strings that
        /// would go to the plugin.
        /// </summary>
        private static List<string> Map(string codes)
        {
            return LrMapCommand.mapPhsyicalCommand(LrPhysicalCommand.Encode(codes));
        }

        /// <summary>
        /// Fails the test unless the string decodes to exactly one command.
        /// </summary>
        private static LrPhysicalCommand Single(string code)
        {
            return Assert.Single(LrPhysicalCommand.Encode(code));
        }

        [Fact]
        public void Encode_button_maps_the_sample_codes()
        {
            // The string splits into Aa02, bC22 and TA01. Aa02 turns the contrast knob down 2,
            // bC22 turns shadows up 22, and TA01 is button 1, the contrast knob's press, with
            // value 0.
            Assert.Equal(new[] { "Contrast-:2", "Shadows+:22", "Contrast0:0" }, Map("Aa02bC22TA01"));
        }

        [Fact]
        public void Encode_throws_on_a_short_last_chunk_and_gives_nothing_for_empty_input()
        {
            // Seven characters leave a three-character last chunk. That chunk throws instead of
            // being dropped.
            Assert.Throws<Exception>(() => LrPhysicalCommand.Encode("Aa02bC2"));
            Assert.Empty(LrPhysicalCommand.Encode(""));
        }

        [Fact]
        public void Encode_reads_fn_mode_and_direction_from_letter_case()
        {
            LrPhysicalCommand knob = Single("Aa02");
            Assert.True(knob.isEncoder && !knob.isFnMode);
            // A lower-case second letter means a turn down and an upper-case one a turn up.
            Assert.Equal(LrPhysicalCommand.ENCODER_DIRECTION.DOWN, knob.encoder_direction);

            // A lower-case control letter sets fn mode, and here s decodes as the crop knob.
            knob = Single("sA02");
            Assert.True(knob.isEncoder && knob.isFnMode);
            Assert.Equal(LrPhysicalCommand.ENCODER_PHYSICAL.CROP, knob.encoder_physical);
            Assert.Equal(LrPhysicalCommand.ENCODER_DIRECTION.UP, knob.encoder_direction);

            Assert.True(Single("TA01").isButton && !Single("TA01").isFnMode);
            Assert.True(Single("tA01").isButton && Single("tA01").isFnMode);
        }

        [Fact]
        public void Encode_maps_the_flag_letters_and_any_other_letter_to_none()
        {
            Assert.Equal(LrPhysicalCommand.FLAGS.HUE, Single("Ja01").flags);
            Assert.Equal(LrPhysicalCommand.FLAGS.SATURATION, Single("JB01").flags);
            Assert.Equal(LrPhysicalCommand.FLAGS.LUMINANCE, Single("Jc01").flags);
            Assert.Equal(LrPhysicalCommand.FLAGS.NONE, Single("JZ01").flags);
        }

        [Fact]
        public void Encode_numbers_buttons_1_to_42_and_drops_the_rest()
        {
            Assert.Equal(LrPhysicalCommand.BUTTON_PHYSICAL.ENCODER_CONTRAST, Single("TA01").button_physical);
            Assert.Equal(LrPhysicalCommand.BUTTON_PHYSICAL.UNDO, Single("TA20").button_physical);
            Assert.Equal(LrPhysicalCommand.BUTTON_PHYSICAL.DEVELOP, Single("TA42").button_physical);
            // Out-of-range buttons, unknown or non-letter controls and non-digit values are dropped
            // while the good chunks around them stay.
            Assert.Equal(new[] { "Undo:0", "Redo:0" }, Map("TA00TA20TA43UA011A02AA0xTA21"));
        }

        [Fact]
        public void Map_throws_for_fn_on_a_button_without_fn_meaning()
        {
            Assert.Throws<Exception>(() => Map("tA20"));
            Assert.Equal(new[] { "Undo:0" }, Map("TA20"));
        }

        [Fact]
        public void Map_gives_fn_meanings_for_stars_and_develop()
        {
            // Stars give their rating without fn and Rate0 with it: TA27 maps to Rate1 and TA31 to
            // Rate5.
            Assert.Equal(new[] { "Rate1:0", "Rate0:0", "Rate5:0", "Rate0:0" }, Map("TA27tA27TA31tA31"));
            Assert.Equal(new[] { "Devel:0", "Grid:0" }, Map("TA42tA42"));
        }

        [Fact]
        public void Map_sends_colour_knobs_only_with_a_single_colour_flag()
        {
            // The flag letter chooses Hue, Lum or Sat, and the letter's case chooses the
            // direction. JZ05 has no colour flag and maps to an empty string instead of throwing.
            Assert.Equal(new[] { "HueRed+:5", "LumAqua-:7", "SatMagenta+:1", "" }, Map("JA05nc07QB01JZ05"));
        }

        [Fact]
        public void Map_throws_for_the_programmable_knob()
        {
            // Both the R knob and button 18 throw when mapped.
            Assert.Throws<Exception>(() => Map("RA01"));
            Assert.Throws<Exception>(() => Map("TA18"));
        }

        [Fact]
        public void Received_data_keeps_an_unterminated_tail_for_the_next_call()
        {
            LrUsb usb = new LrUsb();
            // The first call returns Aa02 and keeps bC. The second call puts bC in front of 22 to
            // give bC22, and the newline before the last NUL does not appear in TA01.
            Assert.Equal(new[] { "Aa02" }, usb.process_receivedData(Encoding.ASCII.GetBytes("Aa02\0bC")));
            Assert.Equal(new[] { "bC22", "TA01" }, usb.process_receivedData(Encoding.ASCII.GetBytes("22\0TA01\n\0")));
            Assert.Empty(usb.process_receivedData(new byte[0]));
        }
    }
}
