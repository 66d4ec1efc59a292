/*
 * Converts a message into the single-byte codes sent to the printer: ConvertWinMessageToByte runs
 * ConvertWinMessageToDosMessage and keeps the low byte of each resulting char. The converter reads
 * the message once with a one-character delay, holding each character in chCurrent until the next
 * one shows which form it needs. ASCII letters switch it into a mode that copies text in order.
 * Any code above 126 switches it into a shaping mode that picks a glyph from one of four lookup
 * tables and inserts it at a fixed index, so that text comes out reversed. Digits and symbols met
 * before either mode begins wait in a buffer and are written when a mode starts or after the loop.
 * Four boolean lookups choose which table a character takes, and all state lives in locals of a
 * single call.
 */
using System.Linq;
using System.Threading;

namespace Minolin.Core.ParkingManagement.PlugIn.Printer.Bixolon
{
    /// <summary> 
    /// Class that helps in converting  the win message into Dos
    /// message before sending it to Bixolon SPP-w200.
    /// </summary>
    /// <remarks>
    /// Windows to DOS Converting.
    /// 
    /// System Requirements:
    ///        Bixolon SPP-w200  
    /// </remarks>
    internal static class CMessageConvert
    {

        /// <summary>
        /// convert the string message .
        /// </summary>
        /// <returns>
        ///  The DOS message
        /// </returns>
        public static string ConvertWinMessageToDosMessage(string sMessage)
        {
            // Converts a string into single-byte printer glyph codes. Letter and digit runs are
            // reordered, and each non-ASCII character gets a glyph for its position in the word.
            // Everything is built in sTemp by inserting at nNumberLocation instead of appending.
            bool bIsAlpha = false;
            // With bIsAlpha above, these flags classify only the newly read chChar, never the held
            // chCurrent. At most one of the three is true, and all three false means a code above
            // 126.
            bool bIsNumber = false;
            bool bIsSpecial = false;
            // bIsNumberTemp is true while the held character belongs to a run of digits inside
            // shaping mode. nResult then keeps the index at which that run began in sTemp.
            bool bIsNumberTemp = false;
            // chLast only carries the glyph just looked up to the Insert right after it; no step
            // reads a value left from an earlier character.
            char chLast = ' ';
            // chCurrent is the held character, the one before chChar. The space it starts with is
            // never written, because the first pass through the loop always replaces it with the
            // first character of the message.
            char chCurrent = ' ';
            // bConnect says whether the last shaped character written does not join to the left.
            // It comes from IsUniformCharacter after each shaped write, is forced true by the
            // Lam-Alef ligature, and is read when the next shaped character chooses its table.
            bool bConnect = false;
            // Buffers a pending run of digits and ASCII punctuation, at least 64 entries.
            // It is enlarged to the message length below when the message is longer.
            char[] chNumberTemp = new char[64];
            // Number of entries in chNumberTemp. Entries are only added while no mode has been
            // chosen yet, and each flush sets the count back to 0, so only the first flush after
            // that state finds anything to write.
            int byNumberIndex = 0;
            // Only the first-character branch raises byConvert, so it is 0 or 1, and it is 1
            // exactly when the message began with a digit or an ASCII symbol. The steps after the
            // loop read it to decide whether leftover buffer entries need writing.
            byte byConvert = 0;
            // State: 0 while no character has been classified into a mode yet; 1 while in a
            // Latin-letter run; 2 while shaping characters above 126.
            byte byNumberConvert = 0;
            // 0 means the next shaped character is the first of a joined run; 1 means it follows
            // one.
            byte byCount = 0;
            // nResult is the sTemp index where the current digit run began in shaping mode; it is
            // only read when that run ends.
            int nResult = 0;
            // Insert index into sTemp. Latin mode steps it forward after each write so text keeps
            // its order. Shaping mode leaves it in place except inside a digit run, so each new
            // glyph lands in front of the one before it.
            int nNumberLocation = 0;
            // byDataState is 0 until the first character of the current Latin run has been written
            // and 1 afterwards. It also tells the steps after the loop that a Latin character is
            // still held.
            byte byDataState = 0;
            // The output is built with string.Insert, which returns a new string each time, so the
            // work grows with the square of the message length.
            string sTemp = "";
            // A null message throws here. An empty message skips the loop and every finishing step
            // below, so it returns an empty string.
            char[] chMessage = sMessage.ToCharArray();
            // Each buffered entry comes from a different input character, so a buffer as long as
            // the message can never be overrun; the 64 entries are only a floor.
            if (chMessage.Length > chNumberTemp.Length) chNumberTemp = new char[chMessage.Length];
            // A single pass. Writes lag one character behind the reads, so the last character is
            // still pending when the loop ends and is written by the steps after it.
            for (int i = 0; i < chMessage.Length; i++)
            {
                char chChar = chMessage[i];
                /***************************************************/
                /* Check data!    Alpha or Integer or Special      */
                /***************************************************/
                if (((chChar >= 97) && (chChar <= 122)) ||
                    ((chChar >= 65) && (chChar <= 90)))
                {
                    // Only ASCII A–Z (65–90) and a–z (97–122) count as letters. Accented Latin
                    // letters have codes above 126 and fall into the last branch, which selects
                    // shaping mode.
                    bIsAlpha = true;
                    bIsNumber = false;
                    bIsSpecial = false;
                }
                else if ((chChar >= 48) && (chChar <= 57))
                {
                    // ASCII digits 48–57 only; digits with codes above 126 fall into the last
                    // branch like any other such code.
                    bIsAlpha = false;
                    bIsNumber = true;
                    bIsSpecial = false;
                }
                else if (chChar <= 126)
                {
                    // Everything else up to 126: space, punctuation and control characters such as
                    // a line feed (10). The shape tables' default branch also returns these
                    // unchanged: (byte)(10-128) is 138, and 138+128 wraps to 10.
                    bIsAlpha = false;
                    bIsNumber = false;
                    bIsSpecial = true;
                }
                else
                {
                    // All flags false marks any code above 126, whether or not a table lists it.
                    // One that no table lists keeps its low byte: 233 gives (byte)105, then
                    // 105+128 = 233.
                    bIsAlpha = false;
                    bIsNumber = false;
                    bIsSpecial = false;
                }

                /***************************************************/
                /****************Check Start Number*****************/
                /***************************************************/
                if (byNumberConvert != 0)
                {
                    // This runs only once a mode has been chosen. A Latin letter then restarts
                    // Latin mode at the current end of sTemp, which closes any shaped run and
                    // places the Latin text after everything written so far.
                    if (bIsAlpha == true && bIsNumber == false && bIsSpecial == false)
                    {
                        byNumberConvert = 1;
                        nNumberLocation = sTemp.Length;
                        // Resetting byCount means the next shaped run starts again with its
                        // first-character handling and buffer flush.
                        byCount = 0;
                    }
                }

                /***************************************************/
                /* Start Change data!    Alpha or Integer or Special */
                /***************************************************/
                switch (byNumberConvert)
                {
                    // Latin mode writes each held character unchanged and in input order,
                    // including digits and symbols read here, which get no +80 shift. For example,
                    // "AB12" comes out as "AB12": A, B and 1 are written in the loop and 2 by the
                    // last step.
                    case 1:
                        {
                            // On entering a Latin run, the buffered digits are emptied first, in
                            // their original order, and then the held character is written.
                            if (byDataState == 0)
                            {
                                // This is where digits buffered before the first letter are
                                // written. They still carry the +80 shift and are not looked up,
                                // so "12AB" comes out as chars 129, 130, 'A', 'B'.
                                for (int i1 = 0; i1 < byNumberIndex; i1++)
                                {
                                    sTemp = sTemp.Insert(nNumberLocation, chNumberTemp[i1].ToString());
                                    nNumberLocation++;
                                }
                                // Without clearing the count, the leftover-buffer step after the
                                // loop would write the same digits a second time.
                                byNumberIndex = 0;
                                // Each character is written one step late: chCurrent is the
                                // character before chChar, and it is emitted only once its
                                // follower is known.
                                sTemp = sTemp.Insert(nNumberLocation, chCurrent.ToString());
                                chCurrent = chChar;
                                nNumberLocation++;
                                // From now on this run takes the shorter branch below, and the
                                // steps after the loop know a Latin character is still held.
                                byDataState++;
                            }
                            else
                            {
                                sTemp = sTemp.Insert(nNumberLocation, chCurrent.ToString());
                                chCurrent = chChar;
                                nNumberLocation++;
                            }

                            // A character above 126 ends the Latin run and switches to shaping.
                            // byDataState is reset so the next Latin run flushes the digit buffer
                            // again.
                            if (!(bIsAlpha) && !(bIsNumber) && !(bIsSpecial))
                            {
                                // chCurrent already holds the character above 126, so that
                                // character is the first one shaping mode will write.
                                byNumberConvert = 2;
                                byDataState = 0;
                            }

                            break;
                        }

                    // Shaping mode. Each step writes the held chCurrent in a form picked from its
                    // own kind and the kind of chChar, the character after it. It inserts that
                    // glyph at a fixed index, so the run reads backwards in sTemp.
                    case 2:
                        {
                            // Digits in shaping mode lock the insert point at the start of the
                            // digit run (nResult), so the digits keep left-to-right order while
                            // the surrounding text is reversed. After the run ends, the insert
                            // point goes back to nResult.
                            if (chCurrent >= 48 & chCurrent <= 57)
                            {
                                // Example with shaped letters X and Y, digits 1 and 2, shaped Z
                                // and one more shaped letter, all starting at index L. X then Y
                                // give Y X. The 1 sets nResult to L and the 2 goes after it,
                                // giving 1 2 Y X. Z is then written back at L, giving Z 1 2 Y X.
                                if (bIsNumberTemp == false)
                                {
                                    bIsNumberTemp = true;
                                    nResult = nNumberLocation;
                                }
                            }
                            else
                            {
                                if (bIsNumberTemp == true)
                                {
                                    bIsNumberTemp = false;
                                    nNumberLocation = nResult;
                                }
                            }

                            // byCount is only 0 or 1: 0 for the first held character of a shaped
                            // run, 1 for the rest.
                            switch (byCount)
                            {
                                case 0:
                                    {
                                        // The buffered characters are all inserted at the same
                                        // index, so they come out reversed. Digits were stored
                                        // with +80, and this shape lookup maps them through its
                                        // default branch.
                                        for (int i1 = 0; i1 < byNumberIndex; i1++)
                                        {
                                            // The lookup ignores byCount. Each +80 digit comes
                                            // back unchanged, e.g. 129 → default 1 → 129. That is
                                            // also the byte the table's own '1' row gives, so
                                            // digits end up as 128 plus their value either way.
                                            chLast = (char)GetFirstCharacterSyntax(chNumberTemp[i1], byCount);
                                            sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                                        }
                                        byNumberIndex = 0;

                                        // A Lam followed by Alef becomes the single code 114,
                                        // which the shape tables map to byte 114+128 = 242.
                                        // Nothing is emitted yet, because the ligature is still
                                        // the held character.
                                        if (IsSpecialCharacterAlef(chChar) && IsSpecialCharacterLam(chCurrent))
                                        {
                                            // (char)114 is also 'r', but a held character in this
                                            // mode is never a Latin letter, since a letter
                                            // switches to Latin mode first. So 114 here only ever
                                            // means the ligature. The Alef in chChar is dropped,
                                            // so the pair yields one glyph.
                                            chCurrent = (char)(byte)114;
                                            bConnect = true;
                                        }
                                        else
                                        {
                                            // The held character is at the start of a run. If the
                                            // next character is a digit or ASCII it stands alone
                                            // and gets the isolated/final shape; otherwise it gets
                                            // the initial shape.
                                            if (bIsNumber | bIsSpecial)
                                            {
                                                // For example, Beh (1576) before a space takes 18
                                                // from the final table and becomes 146. Before
                                                // another shaped letter it takes 19 from the initial
                                                // table and becomes 147.
                                                chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                                            }
                                            else
                                            {
                                                chLast = (char)GetFirstCharacterSyntax(chCurrent, byCount);
                                            }

                                            // bConnect is true when the held character does not
                                            // join to the left, so the next character starts a
                                            // fresh form.
                                            bConnect = IsUniformCharacter(chCurrent);
                                            sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                                            // The new character becomes the held one; it is
                                            // written on a later step or by the steps after the
                                            // loop.
                                            chCurrent = chChar;
                                        }

                                        // From here on the state machine is in the middle of a run
                                        // until the string ends. byCount never returns to 0 inside
                                        // the loop.
                                        byCount++;
                                        // Inside a digit run the index steps forward so the next
                                        // digit lands after this one. Outside a run the index
                                        // stays, so the next glyph lands in front.
                                        if (bIsNumberTemp) nNumberLocation++;
                                        break;
                                    }

                                case 1:
                                    {
                                        // The next character is ASCII, so the held character ends
                                        // its word. Alef and the two Ain-like letters take the
                                        // separate glyph when they stand alone, or the joined
                                        // glyph when the previous character connected.
                                        if (bIsSpecial == true)
                                        {
                                            // Worked values: Alef (1575) after a non-joining
                                            // character takes 16 from the initial table (144), and
                                            // otherwise 17 from the special table (145). Ain
                                            // (1593) gives 97 (225) or 98 (226), and Ghain (1594)
                                            // gives 101 (229) or 102 (230).
                                            if (IsSpecialCharacter(chCurrent) == true)
                                            {
                                                if (IsSpecialCharacterAlef(chCurrent) == true)
                                                {

                                                    if (bConnect)
                                                    {
                                                        chLast = (char)GetFirstCharacterSyntax(chCurrent, byCount);
                                                    }
                                                    else
                                                    {
                                                        chLast = (char)GetSpecialCharacterSyntax(chCurrent, byCount);
                                                    }
                                                }
                                                else
                                                {
                                                    if (bConnect)
                                                    {
                                                        chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                                                    }
                                                    else
                                                    {
                                                        chLast = (char)GetSpecialCharacterSyntax(chCurrent, byCount);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Every other letter before a symbol takes the final
                                                // table, whatever bConnect says.
                                                chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                                            }

                                            // bConnect now describes the character just written,
                                            // ready for the next step.
                                            bConnect = IsUniformCharacter(chCurrent);
                                            sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                                            chCurrent = chChar;
                                        }
                                        else
                                        {
                                            // Here the next character is a digit or another code
                                            // above 126; a Latin letter would already have
                                            // switched to Latin mode before this switch ran.
                                            if (IsSpecialCharacterAlef(chChar) && IsSpecialCharacterLam(chCurrent))
                                            {
                                                // Same ligature replacement as in the
                                                // first-character case, here for a Lam inside a run.
                                                chCurrent = (char)(byte)114;
                                                bConnect = true;
                                            }
                                            else
                                            {
                                                // After a non-joining character, the held one begins
                                                // a new form. Otherwise it joins both sides and
                                                // takes the medial shape, unless the next character
                                                // breaks the word.
                                                if (bConnect == true)
                                                {
                                                    // After a non-joining character, Beh gives 18 (146)
                                                    // before a digit and 19 (147) before another shaped
                                                    // letter.
                                                    if (bIsSpecial | bIsNumber)
                                                    {
                                                        chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                                                    }
                                                    else
                                                    {
                                                        chLast = (char)GetFirstCharacterSyntax(chCurrent, byCount);
                                                    }
                                                }
                                                else
                                                {
                                                    // | binds tighter than &&, so this reads
                                                    // IsUniformCharacter(chChar) && (bIsSpecial |
                                                    // bIsNumber). bIsSpecial is false in this branch and
                                                    // every digit is uniform, so the test holds exactly
                                                    // when the next character is a digit.
                                                    if (IsUniformCharacter(chChar) == true && bIsSpecial | bIsNumber)
                                                    {
                                                        if (IsSpecialCharacter(chCurrent))
                                                        {
                                                            // Before a digit, a joined Alef takes 17 (145), Ain
                                                            // 98 (226) and Ghain 102 (230) from the special
                                                            // table.
                                                            chLast = (char)GetSpecialCharacterSyntax(chCurrent, byCount);
                                                        }
                                                        else
                                                        {
                                                            // Other joined letters before a digit take the final
                                                            // table, e.g. Lam 113 (241).
                                                            chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Joined on both sides, so the medial table applies.
                                                        // Heh (1607) shows the three forms: 122 (250) here,
                                                        // 123 (251) in the initial table and 0x79 (249) in
                                                        // the final one.
                                                        chLast = (char)GetMiddleCharacterSyntax(chCurrent, byCount);
                                                    }
                                                }

                                                bConnect = IsUniformCharacter(chCurrent);
                                                sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                                                chCurrent = chChar;
                                            }
                                        }

                                        // Same digit-run stepping as in the first-character case.
                                        if (bIsNumberTemp)
                                            nNumberLocation++;
                                        break;
                                    }
                            }

                            break;
                        }

                    // No mode yet, so nothing is written. Each character either picks the mode or
                    // goes into chNumberTemp to wait.
                    default:
                        {
                            switch (byConvert)
                            {
                                case 0:
                                    {
                                        // Before any mode is chosen, all position state is reset
                                        // so the first character starts at index 0.
                                        chCurrent = chChar;
                                        nNumberLocation = 0;
                                        nResult = 0;
                                        bIsNumberTemp = false;
                                        byDataState = 0;
                                        byCount = 0;
                                        byNumberIndex = 0;
                                        // A first character above 126 starts shaping mode and a
                                        // letter starts Latin mode. Either way it stays held in
                                        // chCurrent and is written on a later step.
                                        if (!bIsAlpha && !bIsNumber && !bIsSpecial)
                                        {
                                            byNumberConvert = 2;
                                        }
                                        else if (bIsAlpha == true && bIsNumber == false && bIsSpecial == false)
                                        {
                                            byNumberConvert = 1;
                                        }
                                        else
                                        {
                                            if (bIsNumber == true)
                                            {
                                                // Digits are stored as their code plus 80. For
                                                // example, '5' (53) becomes 133, which the shape
                                                // tables do not match, so the default branch gives
                                                // 133-128+128 = 133.
                                                chNumberTemp[byNumberIndex] = (char)((byte)chChar + 80);
                                            }
                                            else
                                            {
                                                // ASCII symbols are buffered as they are, without a
                                                // shift.
                                                chNumberTemp[byNumberIndex] = chChar;
                                            }
                                            byNumberIndex++;
                                            // byConvert counts only the first buffered digit or
                                            // symbol; later ones come through the default branch
                                            // and only add to the buffer.
                                            byConvert++;
                                        }

                                        break;
                                    }

                                default:
                                    {
                                        // Buffered characters are also copied into chCurrent, but
                                        // that copy is replaced by whichever character starts a
                                        // mode. The buffer, not chCurrent, is what gets written
                                        // for them.
                                        chCurrent = chChar;
                                        if (!bIsAlpha && !bIsNumber && !bIsSpecial)
                                        {
                                            // The buffer is left for the mode to flush. Latin mode
                                            // writes it in order with no further change, and
                                            // shaping mode writes it reversed through the initial
                                            // table.
                                            byNumberConvert = 2;
                                        }
                                        else
                                        {
                                            if (bIsAlpha == true && bIsNumber == false && bIsSpecial == false)
                                            {
                                                byNumberConvert = 1;
                                            }
                                            else
                                            {
                                                if (bIsNumber == true)
                                                {
                                                    // Same +80 shift as above: '0' (48) becomes 128 and
                                                    // '9' (57) becomes 137.
                                                    chNumberTemp[byNumberIndex] = (char)((byte)chChar + 80);
                                                }
                                                else
                                                {
                                                    chNumberTemp[byNumberIndex] = chChar;
                                                }
                                                byNumberIndex++;
                                            }
                                        }

                                        break;
                                    }
                            }

                            break;
                        }
                }
            }

            // A message that ends on the first letter of a Latin or shaped run still holds that
            // letter; buffered digits are written first, as on entering the run.
            if (byNumberConvert == 1 && byDataState == 0)
            {
                // Example: "12A" buffers 129 and 130, reaches 'A' and ends. This loop writes 129
                // and 130 in order, and the last step appends 'A'.
                for (int i1 = 0; i1 < byNumberIndex; i1++)
                {
                    sTemp = sTemp.Insert(nNumberLocation, chNumberTemp[i1].ToString());
                    nNumberLocation++;
                }
                byNumberIndex = 0;
                // Raising byDataState sends the held letter to the final Latin step.
                byDataState++;
            }
            else if (byNumberConvert == 2 && byCount == 0)
            {
                // Example: "12" followed by Beh (1576) ends in shaping mode with nothing written.
                // This loop inserts 129 then 130 at index 0, giving 130, 129, and the final-form
                // step puts Beh's 146 in front, for 146, 130, 129.
                for (int i1 = 0; i1 < byNumberIndex; i1++)
                {
                    chLast = (char)GetFirstCharacterSyntax(chNumberTemp[i1], byCount);
                    sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                }
                byNumberIndex = 0;
                // Setting byCount to 1 sends the held character to the final-form step.
                byCount++;
            }

            // Digits or symbols left over when the text had no letters are flushed here. They are
            // reversed and shaped under a right-to-left thread culture, and copied in order
            // otherwise. The output therefore depends on the culture of the calling thread.
            if (byConvert > 0)
            {
                if (byNumberIndex > 0)
                {
                    if (Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft == true)
                    {
                        // Here nNumberLocation is still 0, so "12" becomes 130, 129: each entry
                        // goes in front of the one before.
                        for (int i1 = 0; i1 < byNumberIndex; i1++)
                        {
                            chLast = (char)GetFirstCharacterSyntax(chNumberTemp[i1], byCount);
                            sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                        }
                    }
                    else
                    {
                        for (int i1 = 0; i1 < byNumberIndex; i1++)
                        {
                            // In a left-to-right culture "1-2" comes out as 129, '-', 130, that is
                            // the bytes 129, 45, 130.
                            sTemp = sTemp.Insert(nNumberLocation, chNumberTemp[i1].ToString());
                            nNumberLocation++;
                        }
                    }

                    byNumberIndex = 0;
                }

                byConvert = 0;
            }

            // The last held shaped character always gets its final form; both branches below are
            // the same.
            if (byCount > 0)
            {
                if (bConnect == true)
                {
                    chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                }
                else
                {
                    chLast = (char)GetLastCharacterSyntax(chCurrent, byCount);
                }

                sTemp = sTemp.Insert(nNumberLocation, chLast.ToString());
                byCount = 0;
            }

            // The last held Latin character has not been written yet and is added at the end.
            if (byDataState > 0)
            {
                // Only one of this step and the one above runs, since byCount stays 0 in Latin
                // mode and byDataState stays 0 in shaping mode. In Latin mode nNumberLocation
                // equals sTemp's length, so the held letter is appended at the end.
                sTemp = sTemp.Insert(nNumberLocation, chCurrent.ToString());
                byDataState = 0;
            }

            // The result is at most as long as the message. Each character is written once, from
            // the buffer or as the held character, and the Alef of a Lam-Alef pair is dropped.
            return sTemp;
        }

        /// <summary>
        /// convert  string to Byte(Array).
        /// </summary>
        /// <returns>
        ///  The DOS Byte
        /// </returns>
        public static byte[] ConvertWinMessageToByte(string sMessage)
        {
            // Each char is cut to its low 8 bits. The shape tables return bytes 128 and above, and
            // ASCII passes through. A character above 255 that no table handled would be
            // truncated.
            string sDosMessage = ConvertWinMessageToDosMessage(sMessage);
            // For example, "AB" gives bytes 65, 66, and "12" in a left-to-right culture gives 129,
            // 130.
            return sDosMessage.Select(n => (byte)n).ToArray();
        }

        /// <summary>
        /// check the first syntax of character.
        /// </summary>
        /// <param name="chChar">
        /// character
        /// </param>
        /// <returns>
        /// The first syntax character 
        /// </returns>
        private static byte GetFirstCharacterSyntax(char chChar, byte byLocation)
        {
            // Initial-form glyph code for a shaped character. The table value has 128 added, so
            // the results lie in 128..255. byLocation is not used.
            byte byResult = 0xFF;

            // Switches on (int)chChar; the other tables switch on the same values written as char
            // constants.
            switch ((int)chChar)
            {
                // 1570 is 13 in all four tables, so it always comes out as 141. Likewise 1569
                // below is 15 everywhere, giving 143.
                case 1570:
                    {
                        byResult = 13;
                        break;
                    }

                // 1574 is 14 (142) here and in the medial table, but 124 (252) in the final and
                // special tables.
                case 1574:
                    {
                        byResult = 14;
                        break;
                    }

                case 1569:
                    {
                        byResult = 15;
                        break;
                    }

                // Alef is 16 (144) here and 17 (145) in the medial, final and special tables.
                case 1575:
                    {
                        byResult = 16;
                        break;
                    }

                // Most rows from here to 1590 sit one code above the final table. For example,
                // 1576 gives 19 (147) here and 18 (146) there.
                case 1576:
                    {
                        byResult = 19;
                        break;
                    }

                case 1662:
                    {
                        byResult = 21;
                        break;
                    }

                case 1578:
                    {
                        byResult = 23;
                        break;
                    }

                case 1579:
                    {
                        byResult = 25;
                        break;
                    }

                case 1580:
                    {
                        byResult = 27;
                        break;
                    }

                case 1670:
                    {
                        byResult = 29;
                        break;
                    }

                case 1581:
                    {
                        byResult = 31;
                        break;
                    }

                case 1582:
                    {
                        byResult = 33;
                        break;
                    }

                // Dal, Thal, Reh, Zain and Jeh (1583 to 1586 and 1688) have one code in every
                // table, 34 to 38, which gives bytes 162 to 166.
                case 1583:
                    {
                        byResult = 34;
                        break;
                    }

                case 1584:
                    {
                        byResult = 35;
                        break;
                    }

                case 1585:
                    {
                        byResult = 36;
                        break;
                    }

                case 1586:
                    {
                        byResult = 37;
                        break;
                    }

                case 1688:
                    {
                        byResult = 38;
                        break;
                    }

                case 1587:
                    {
                        byResult = 40;
                        break;
                    }

                case 1588:
                    {
                        byResult = 42;
                        break;
                    }

                case 1589:
                    {
                        byResult = 44;
                        break;
                    }

                case 1590:
                    {
                        byResult = 46;
                        break;
                    }

                // 1591 and 1592 keep one code in every table: 47 (175) and 0x60 (224).
                case 1591:
                    {
                        byResult = 47;
                        break;
                    }

                case 1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                // Ain and Ghain are the only entries with four different codes across the tables.
                // For initial, medial, final and special, Ain has 0x64, 0x63, 97 and 98, and Ghain
                // has 0x68, 0x67, 101 and 102.
                case 1593:
                    {
                        byResult = 0x64;
                        break;
                    }

                case 1594:
                    {
                        byResult = 0x68;
                        break;
                    }

                case 1601:
                    {
                        byResult = 0x6A;
                        break;
                    }

                case 1602:
                    {
                        byResult = 0x6C;
                        break;
                    }

                case 1603:
                    {
                        byResult = 0x6D;
                        break;
                    }

                // 1603 and 1705 differ here, 0x6D (237) and 0x6E (238), but share 109 (237) in the
                // final and special tables.
                case 1705:
                    {
                        byResult = 0x6E;
                        break;
                    }

                case 1711:
                    {
                        byResult = 0x70;
                        break;
                    }

                // Lam is 115 (243) here and 113 (241) in the final table. A held Lam followed by
                // Alef never reaches a table, because it is first replaced by code 114.
                case 1604:
                    {
                        byResult = 115;
                        break;
                    }

                case 1605:
                    {
                        byResult = 0x75;
                        break;
                    }

                // 1606 is 119 (247) here and 118 (246) in the final table.
                case 1606:
                    {
                        byResult = 119;
                        break;
                    }

                // 1608 is 0x78 (248) in every table.
                case 1608:
                    {
                        byResult = 0x78;
                        break;
                    }

                case 1607:
                    {
                        byResult = 123;
                        break;
                    }

                // 1740, 1609 and 1610 all give 126 (254) here and in the medial table; the final
                // table gives 125, 124 and 124.
                case 1740:
                    {
                        byResult = 126;
                        break;
                    }

                case 1609:
                    {
                        byResult = 126;
                        break;
                    }

                case 1610:
                    {
                        byResult = 126;
                        break;
                    }

                // Digits map to their value, so '0' to '9' become 128 to 137. These are the same
                // bytes the +80 buffer shift yields through the default branch.
                case 48:
                    {
                        byResult = 0;
                        break;
                    }

                case 49:
                    {
                        byResult = 1;
                        break;
                    }

                case 50:
                    {
                        byResult = 2;
                        break;
                    }

                case 51:
                    {
                        byResult = 3;
                        break;
                    }

                case 52:
                    {
                        byResult = 4;
                        break;
                    }

                case 53:
                    {
                        byResult = 5;
                        break;
                    }

                case 54:
                    {
                        byResult = 6;
                        break;
                    }

                case 55:
                    {
                        byResult = 7;
                        break;
                    }

                case 56:
                    {
                        byResult = 8;
                        break;
                    }

                case 57:
                    {
                        byResult = 9;
                        break;
                    }

                // 114 is the ligature code. All four tables map it to 0x72, so it is always
                // written as 242, whichever form the converter asks for.
                case 114:
                    {
                        byResult = 0x72;
                        break;
                    }

                // 160 + 128 wraps to 32 in a byte, so both these codes come out as the ASCII space
                // code.
                case 8206:
                case 8207:
                    {
                        byResult = 160;
                        break;
                    }

                default:
                    {
                        // The unmatched default takes 128 off and the addition below puts it back,
                        // so the char's low byte comes through unchanged. For example, 'A' (65)
                        // gives (byte)(-63) = 193, then 193+128 wraps to 65.
                        byResult = (byte)(chChar - 128);
                        break;
                    }
            }

            // Byte addition wraps: table values of 128 and above, like 160, come out modulo 256.
            byResult += 128;
            return byResult;
        }

        /// <summary>
        /// check the middle syntax of character
        /// </summary>
        /// <param name="chChar">
        /// character 
        /// </param>
        /// <returns>
        /// The middle syntax character
        /// </returns>
        private static byte GetMiddleCharacterSyntax(char chChar, byte byLocation)
        {
            // Medial-form glyph code. It differs from the initial table for Alef (17), Ain (0x63),
            // Ghain (0x67) and Heh (122). byLocation is not used.
            byte byResult = 0xFF;

            // Same switch values as the initial table, written as char constants.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                case (char)1574:
                    {
                        byResult = 14;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                // Alef is 17 (145) here, as in the final form, while the initial table gives 16.
                case (char)1575:
                    {
                        byResult = 17;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 19;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 21;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 23;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 25;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 27;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 29;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 31;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 33;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 40;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 42;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 44;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 46;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                // Ain and Ghain sit one below their initial codes here: 0x63 (227) and 0x67 (231).
                case (char)1593:
                    {
                        byResult = 0x63;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 0x67;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 0x6A;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 0x6C;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 0x6D;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 0x6E;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 0x70;
                        break;
                    }

                case (char)1604:
                    {
                        byResult = 115;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 0x75;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 119;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 0x78;
                        break;
                    }

                // Heh is 122 (250) here, between its final 121 and its initial 123.
                case (char)1607:
                    {
                        byResult = 122;
                        break;
                    }

                case (char)1740:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                case (char)114:
                    {
                        byResult = 0x72;
                        break;
                    }

                // The same wrap to 32 as in the initial table.
                case (char)8206:
                case (char)8207:
                    {
                        byResult = 160;
                        break;
                    }

                default:
                    {
                        // Unlisted characters keep their low byte, as in the initial table. A
                        // space gives (byte)(-96) = 160, then 160+128 wraps to 32.
                        byResult = (byte)(chChar - 128);
                        break;
                    }
            }

            byResult += 128;
            return byResult;
        }

        /// <summary>
        /// Check the last syntax of character. 
        /// </summary>
        /// <returns>
        /// The last syntax character. 
        /// </returns>
        private static byte GetLastCharacterSyntax(char chChar, byte byLocation)
        {
            // Final/isolated-form glyph code. Letters with two forms use the lower code of the
            // pair here. For example, Beh is 18 here and 19 in the initial table. byLocation is
            // not used.
            byte byResult = 0xFF;

            // Reached for a held character before a digit or ASCII symbol, and for the last held
            // character of the message.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                // 1574 is 124 (252) here, the same code as 1609 and 1610 below.
                case (char)1574:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                case (char)1575:
                    {
                        byResult = 17;
                        break;
                    }

                // Beh is 18 (146) here against 19 in the initial and medial tables.
                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                // Ain 97 (225) and Ghain 101 (229) are the codes the joined path uses; the special
                // table has 98 and 102.
                case (char)1593:
                    {
                        byResult = 97;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 101;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                // 1603 and 1705 both give 109 (237), so this table does not tell them apart.
                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                // Lam is 113 (241) here.
                case (char)1604:
                    {
                        byResult = 113;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                // 1740 gives 125 (253) while 1609 and 1610 give 124 (252).
                case (char)1740:
                    {
                        byResult = 125;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                // Digits again map to 128 plus their value, as in every table.
                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                case (char)114:
                    {
                        byResult = 0x72;
                        break;
                    }

                case (char)8206:
                case (char)8207:
                    {
                        byResult = 160;
                        break;
                    }

                default:
                    {
                        byResult = (byte)(chChar - 128);
                        break;
                    }
            }

            byResult += 128;
            return byResult;
        }

        /// <summary>
        /// Check special character syntax.
        /// </summary>
        /// <returns>
        ///  Special character syntax
        /// </returns>
        private static byte GetSpecialCharacterSyntax(char chChar, byte byLocation)
        {
            // Glyph code for a letter standing alone after a non-joining character. It differs
            // from the final table only for Ain, Ghain, Farsi Yeh and Alef Maksura.
            byte byResult = 0xFF;

            // Both calls sit behind an IsSpecialCharacter check, so the converter looks up only
            // the Alef, Ain and Ghain rows here.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                case (char)1574:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                // Alef is 17 (145), the same as in the final table.
                case (char)1575:
                    {
                        byResult = 17;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                // Ain 98 (226) and Ghain 102 (230), one above their final codes.
                case (char)1593:
                    {
                        byResult = 98;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 102;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                case (char)1604:
                    {
                        byResult = 113;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                // 1740 is 124 and 1609 is 126 here, against 125 and 124 in the final table; 1610
                // is 124 in both.
                case (char)1740:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                case (char)114:
                    {
                        byResult = 0x72;
                        break;
                    }

                case (char)8206:
                case (char)8207:
                    {
                        byResult = 160;
                        break;
                    }

                default:
                    {
                        byResult = (byte)(chChar - 128);
                        break;
                    }
            }

            byResult += 128;
            return byResult;
        }

        /// <summary>
        /// Check the syntax if it is  uniform character.
        /// </summary>
        /// <param name="chChar">
        /// character 
        /// </param>
        /// <returns>
        /// the syntax character 
        /// </returns>
        private static bool IsUniformCharacter(char chChar)
        {
            // True when the character does not join to the following letter: Alef forms, Hamza,
            // Dal, Thal, Reh, Zain, Jeh, Waw, ASCII digits and space. byResult is computed but
            // never read.
            byte byResult = 0xFF;
            bool bReturn = false;

            // Unlisted characters return false, including ASCII punctuation and the ligature code
            // 114, so they count as joining for the next character.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        bReturn = true;
                        break;
                    }

                // 1574 is listed but stays false, so it counts as joining.
                case (char)1574:
                    {
                        byResult = 14;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        bReturn = true;
                        break;
                    }

                case (char)1575:
                    {
                        byResult = 16;
                        bReturn = true;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                // These rows return true and also have the same code in every shape table, 34 to
                // 38, so their own byte never depends on bConnect.
                case (char)1583:
                    {
                        byResult = 34;
                        bReturn = true;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        bReturn = true;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        bReturn = true;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        bReturn = true;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        bReturn = true;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                case (char)1593:
                    {
                        byResult = 97;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 101;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                case (char)1604:
                    {
                        byResult = 113;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        bReturn = true;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                case (char)1740:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                // All ten digits return true, which the digit test in the converter's medial
                // branch relies on.
                case (char)48:
                    {
                        byResult = 0;
                        bReturn = true;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        bReturn = true;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        bReturn = true;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        bReturn = true;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        bReturn = true;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        bReturn = true;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        bReturn = true;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        bReturn = true;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        bReturn = true;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        bReturn = true;
                        break;
                    }

                // Space is the only ASCII character besides the digits that returns true.
                case (char)32:
                    {
                        bReturn = true;
                        break;
                    }

                default:
                    {
                        byResult = 32;
                        break;
                    }
            }

            byResult += 128;
            return bReturn;
        }

        /// <summary>
        /// This function is for checking the character
        /// which is the special syntax character.
        /// </summary>
        /// <returns>
        /// Special syntax character.
        /// </returns>
        private static bool IsSpecialCharacter(char chChar)
        {
            // True only for Alef, Ain and Ghain. For these letters the isolated shape differs from
            // the joined final shape. byResult is not read.
            byte byResult = 0xFF;
            bool bReturn = false;

            // Of all the listed codes, only 1575, 1593 and 1594 set bReturn.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                case (char)1574:
                    {
                        byResult = 14;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                case (char)1575:
                    {
                        byResult = 16;
                        bReturn = true;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                case (char)1593:
                    {
                        byResult = 97;
                        bReturn = true;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 101;
                        bReturn = true;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                case (char)1604:
                    {
                        byResult = 113;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                case (char)1740:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                // Space is listed but returns false, like unlisted characters.
                case (char)32:
                    {
                        break;
                    }

                default:
                    {
                        byResult = 32;
                        break;
                    }
            }

            byResult += 128;
            return bReturn;
        }

        /// <summary>
        /// True only for plain Alef (U+0627). Alef with madda is not part of the Lam-Alef ligature
        /// check. byResult is not read.
        /// </summary>
        private static bool IsSpecialCharacterAlef(char chChar)
        {
            byte byResult = 0xFF;
            bool bReturn = false;

            // Only the 1575 row sets bReturn.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                case (char)1574:
                    {
                        byResult = 14;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                case (char)1575:
                    {
                        byResult = 16;
                        bReturn = true;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                case (char)1593:
                    {
                        byResult = 97;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 101;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                case (char)1604:
                    {
                        byResult = 113;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                case (char)1740:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                case (char)32:
                    {
                        break;
                    }

                default:
                    {
                        byResult = 32;
                        break;
                    }
            }

            byResult += 128;
            return bReturn;
        }

        /// <summary>
        /// This function  is for check the character which's location
        /// is in 'Lam'
        /// </summary>
        /// <returns>
        /// Check character return value.
        /// </returns>
        private static bool IsSpecialCharacterLam(char chChar)
        {
            // True only for Lam (U+0644). It is paired with the Alef check to form the ligature.
            // byResult is not read.
            byte byResult = 0xFF;
            bool bReturn = false;

            // Only the 1604 row sets bReturn.
            switch (chChar)
            {
                case (char)1570:
                    {
                        byResult = 13;
                        break;
                    }

                case (char)1574:
                    {
                        byResult = 14;
                        break;
                    }

                case (char)1569:
                    {
                        byResult = 15;
                        break;
                    }

                case (char)1575:
                    {
                        byResult = 16;
                        break;
                    }

                case (char)1576:
                    {
                        byResult = 18;
                        break;
                    }

                case (char)1662:
                    {
                        byResult = 20;
                        break;
                    }

                case (char)1578:
                    {
                        byResult = 22;
                        break;
                    }

                case (char)1579:
                    {
                        byResult = 24;
                        break;
                    }

                case (char)1580:
                    {
                        byResult = 26;
                        break;
                    }

                case (char)1670:
                    {
                        byResult = 28;
                        break;
                    }

                case (char)1581:
                    {
                        byResult = 30;
                        break;
                    }

                case (char)1582:
                    {
                        byResult = 32;
                        break;
                    }

                case (char)1583:
                    {
                        byResult = 34;
                        break;
                    }

                case (char)1584:
                    {
                        byResult = 35;
                        break;
                    }

                case (char)1585:
                    {
                        byResult = 36;
                        break;
                    }

                case (char)1586:
                    {
                        byResult = 37;
                        break;
                    }

                case (char)1688:
                    {
                        byResult = 38;
                        break;
                    }

                case (char)1587:
                    {
                        byResult = 39;
                        break;
                    }

                case (char)1588:
                    {
                        byResult = 41;
                        break;
                    }

                case (char)1589:
                    {
                        byResult = 43;
                        break;
                    }

                case (char)1590:
                    {
                        byResult = 45;
                        break;
                    }

                case (char)1591:
                    {
                        byResult = 47;
                        break;
                    }

                case (char)1592:
                    {
                        byResult = 0x60;
                        break;
                    }

                case (char)1593:
                    {
                        byResult = 97;
                        break;
                    }

                case (char)1594:
                    {
                        byResult = 101;
                        break;
                    }

                case (char)1601:
                    {
                        byResult = 105;
                        break;
                    }

                case (char)1602:
                    {
                        byResult = 107;
                        break;
                    }

                case (char)1603:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1705:
                    {
                        byResult = 109;
                        break;
                    }

                case (char)1711:
                    {
                        byResult = 111;
                        break;
                    }

                // When this holds for the held character and the Alef check holds for the next
                // one, the converter replaces both with code 114.
                case (char)1604:
                    {
                        byResult = 113;
                        bReturn = true;
                        break;
                    }

                case (char)1605:
                    {
                        byResult = 116;
                        break;
                    }

                case (char)1606:
                    {
                        byResult = 118;
                        break;
                    }

                case (char)1608:
                    {
                        byResult = 120;
                        break;
                    }

                case (char)1607:
                    {
                        byResult = 0x79;
                        break;
                    }

                case (char)1740:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)1609:
                    {
                        byResult = 126;
                        break;
                    }

                case (char)1610:
                    {
                        byResult = 124;
                        break;
                    }

                case (char)48:
                    {
                        byResult = 0;
                        break;
                    }

                case (char)49:
                    {
                        byResult = 1;
                        break;
                    }

                case (char)50:
                    {
                        byResult = 2;
                        break;
                    }

                case (char)51:
                    {
                        byResult = 3;
                        break;
                    }

                case (char)52:
                    {
                        byResult = 4;
                        break;
                    }

                case (char)53:
                    {
                        byResult = 5;
                        break;
                    }

                case (char)54:
                    {
                        byResult = 6;
                        break;
                    }

                case (char)55:
                    {
                        byResult = 7;
                        break;
                    }

                case (char)56:
                    {
                        byResult = 8;
                        break;
                    }

                case (char)57:
                    {
                        byResult = 9;
                        break;
                    }

                case (char)32:
                    {
                        break;
                    }

                default:
                    {
                        byResult = 32;
                        break;
                    }
            }

            byResult += 128;
            return bReturn;
        }
    }

}
