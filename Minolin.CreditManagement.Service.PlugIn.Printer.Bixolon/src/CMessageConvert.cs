/*
 * Converts a string that mixes Latin text, digits, ASCII punctuation and Arabic-script letters
 * into one byte per character. ConvertWinMessageToDosMessage reads the input once as a small state
 * machine. Latin runs are copied in order and unchanged. Arabic-script runs are inserted at a
 * fixed index, so they come out reversed, while digit runs inside them keep left-to-right order.
 * Each Arabic-script character is mapped through one of four Get...CharacterSyntax tables, chosen
 * with the Is... predicates by whether its neighbours join it. ConvertWinMessageToByte then
 * narrows each resulting character to a byte.
 */
using System.Linq;

namespace Minolin.CreditManagement.Service.PlugIn.Printer.Bixolon;

/// <summary>
/// Every member is static and the conversion keeps all of its state in locals, so separate calls
/// share no data.
/// </summary>
internal static class CMessageConvert
{
    /// <summary>
    /// Each character is written one pass late. lastCharacter holds the previous character until
    /// the next one shows whether it ends a word, continues one or forms a lam-alef pair, and the
    /// blocks after the loop write whatever is still held. Latin mode advances the insert index
    /// after every write. Arabic mode leaves the index in place outside digit runs, so later
    /// characters land to the left of earlier ones. A null message throws NullReferenceException.
    /// </summary>
    public static string ConvertWinMessageToDosMessage(string sMessage)
    {
        // These three flags classify the current character and are recomputed on every pass.
        // isLetter covers only ASCII A–Z and a–z, isDigit covers 0–9, and isSpecialChar covers any
        // other code unit up to '~', such as space, punctuation and control characters. When all
        // three are false, the character lies above '~'.
        bool isLetter = false;
        bool isDigit = false;
        bool isSpecialChar = false;
        // Set while the held character is a digit inside an Arabic run; numberPosition then
        // records where that digit run began in wordString.
        bool isNumberPresent = false;
        // The character read on the previous pass and not yet written. It becomes the marker 'r'
        // when a lam is followed by an alef.
        char lastCharacter = ' ';
        char nextCharacter = ' ';
        // True when the character last written in an Arabic run does not join the one after it.
        // The next letter then takes the first-form table instead of the middle form, and a
        // word-final alef, ain or ghain takes the first or last form instead of the special one.
        bool isLam = false;
        // Holds the leading run of digits and punctuation seen before the first letter: at least
        // 64 entries, enlarged to the message length below when the message is longer.
        char[] wordCharacter = new char[64];
        // Count of characters buffered in wordCharacter. It only grows while convert is 0, so it
        // stays within the message length.
        int words = 0;
        // Becomes nonzero once a digit or punctuation character has been buffered before the first
        // letter. The code after the loop uses it to write a message that never reached a letter.
        byte buffer = 0;
        // Phase of an Arabic run: 0 until the run's first held character and the buffer are
        // written, then 1. It is reset to 0 when a Latin letter starts a Latin run, which keeps
        // the Arabic tail write after the loop from firing.
        byte byNumberBuf = 0;
        // Phase of a Latin run, matching byNumberBuf: 0 until the run's first held character and
        // the buffer are written, then 1. It is set back to 0 when the run gives way to an Arabic
        // run.
        byte byTempWords = 0;
        // Insert index into wordString. Latin mode sets it to the end of the string and advances
        // it after each write. Arabic mode keeps it still, except while a digit run is being
        // written.
        int tempWordsPos = 0;
        // Start index of the current digit run inside an Arabic run. tempWordsPos returns here
        // when the digits end, so the following Arabic text is inserted in front of them.
        int numberPosition = 0;
        // Mode: 0 before any letter, 1 in a Latin run, 2 in an Arabic-script run. Once the mode is
        // nonzero, digits and punctuation never change it.
        byte convert = 0;
        // Output built by insertion. Each character is either an input character copied unchanged
        // or a byte value returned by a mapping table.
        string wordString = "";

        // Calling ToCharArray on a null message throws NullReferenceException before any output is
        // built.
        char[] chWinMessageChar = sMessage.ToCharArray();
        if (chWinMessageChar.Length > wordCharacter.Length) wordCharacter = new char[chWinMessageChar.Length];

        foreach (char character in chWinMessageChar)
        {
            if ((character >= 'a' && character <= 'z') ||
                (character >= 'A' && character <= 'Z'))
            {
                isLetter = true;
                isDigit = false;
                isSpecialChar = false;
            }
            else if (character >= '0' && character <= '9')
            {
                isLetter = false;
                isDigit = true;
                isSpecialChar = false;
            }
            else if (character <= '~')
            {
                isLetter = false;
                isDigit = false;
                isSpecialChar = true;
            }
            else
            {
                isLetter = false;
                isDigit = false;
                isSpecialChar = false;
            }

            // A Latin letter in either mode starts or continues a Latin run. The check comes
            // before the mode switch so the same pass handles the letter in case 1.
            if (convert != 0)
            {
                if (isLetter && !isDigit && !isSpecialChar)
                {
                    convert = 1;
                    // Latin text is appended after everything written so far, including reversed
                    // Arabic text, so it follows that text in the output.
                    tempWordsPos = wordString.Length;
                    // Clearing byNumberBuf closes any Arabic run, so the Arabic tail write after
                    // the loop no longer applies.
                    byNumberBuf = 0;
                }
            }

            // Cases 1 and 2 both end with continue, so the buffer switch below runs only while
            // convert is still 0.
            switch (convert)
            {
                case 1:
                    {
                        // Case 0 is the first pass inside the run; case 1 handles every later
                        // pass.
                        switch (byTempWords)
                        {
                            case 0:
                                // Characters buffered before the first letter go out first, in
                                // input order and unchanged, followed by the held character.
                                for (int i = 0; i < words; i++)
                                {
                                    wordString = wordString.Insert(tempWordsPos, wordCharacter[i].ToString());
                                    tempWordsPos++;
                                }
                                words = 0;
                                // The held character is written as it stands; Latin runs get no
                                // table mapping.
                                wordString = wordString.Insert(tempWordsPos, lastCharacter.ToString());
                                lastCharacter = character;
                                tempWordsPos++;
                                byTempWords++;
                                break;
                            case 1:
                                // Later characters of the run, whether letters, digits or
                                // punctuation, are appended unchanged one pass late.
                                wordString = wordString.Insert(tempWordsPos, lastCharacter.ToString());
                                lastCharacter = character;
                                tempWordsPos++;
                                break;
                        }
                        // A character above '~' ends the Latin run. That character is already held
                        // in lastCharacter, and resetting byTempWords lets a later Latin run flush
                        // its buffer again.
                        if (!isLetter && !isDigit && !isSpecialChar)
                        {
                            convert = 2;
                            byTempWords = 0;
                        }
                        continue;
                    }
                case 2:
                    {
                        // Digits inside an Arabic run are written left to right while letters go
                        // right to left. For the input letter A, '1', '2', space, letter B, the
                        // output order is B, space, 0x81, 0x82, A.
                        if (lastCharacter >= '0' && lastCharacter <= '9')
                        {
                            if (!isNumberPresent)
                            {
                                isNumberPresent = true;
                                // The first digit's index is saved, and tempWordsPos advances
                                // after each digit so the next digit follows it.
                                numberPosition = tempWordsPos;
                            }
                        }
                        else
                        {
                            if (isNumberPresent)
                            {
                                isNumberPresent = false;
                                // The first character after the digit run puts the insert point
                                // back at the run's start, so Arabic text resumes to the left of
                                // the digits.
                                tempWordsPos = numberPosition;
                            }
                        }
                        switch (byNumberBuf)
                        {
                            case 0:
                                // Buffered leading digits and punctuation are mapped with the
                                // first-form table and all inserted at one index, so they come out
                                // in reverse order. Digits become 0x80 to 0x89; for example, '3'
                                // becomes 0x83.
                                for (int i = 0; i < words; i++)
                                {
                                    nextCharacter = (char)(GetFirstCharacterSyntax(wordCharacter[i], byNumberBuf));
                                    wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
                                }
                                words = 0;
                                // A lam followed by alef is merged. The lam is not written, the
                                // held character becomes the marker 'r' (0xF2 in every table), and
                                // the alef itself is consumed. isLam is set so that a following
                                // letter takes the first form.
                                if (IsSpecialCharacterAlef(character) && IsSpecialCharacterLam(lastCharacter))
                                {
                                    lastCharacter = 'r';// 'r' special character
                                    isLam = true;
                                }
                                else
                                {
                                    // Otherwise the held character starts the run, so it takes the
                                    // first-form table whatever follows it.
                                    nextCharacter = (char)(GetFirstCharacterSyntax(lastCharacter, byNumberBuf));
                                    // The next letter joins this one only if IsUniformCharacter
                                    // returns false for it.
                                    isLam = IsUniformCharacter(lastCharacter);
                                    wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
                                    lastCharacter = character;
                                }
                                byNumberBuf++;
                                // Inside a digit run the insert point moves right so the next
                                // digit lands after this one.
                                if (isNumberPresent) tempWordsPos++;
                                break;
                            case 1:
                                // Space or punctuation after the held character ends the word, so
                                // the held character takes an end-of-word form.
                                if (isSpecialChar)
                                {
                                    // Alef, ain and ghain have their own word-final handling,
                                    // which depends on whether the character before them joins
                                    // them.
                                    if (IsSpecialCharacter(lastCharacter))
                                    {
                                        // An alef after a non-joining character gets the
                                        // first-form value 0x90. After a joining character,
                                        // GetSpecialCharacterSyntax gives 0x91.
                                        if (IsSpecialCharacterAlef(lastCharacter))
                                        {
                                            if (isLam)
                                            {
                                                nextCharacter = (char)(GetFirstCharacterSyntax(lastCharacter, byNumberBuf));
                                            }
                                            else
                                            {
                                                nextCharacter = (char)(GetSpecialCharacterSyntax(lastCharacter, byNumberBuf));
                                            }
                                        }
                                        else
                                        {
                                            // An ain or ghain after a non-joining character uses
                                            // GetLastCharacterSyntax; after a joining one it uses
                                            // GetSpecialCharacterSyntax. For ain, these give 0xE1
                                            // and 0xE2.
                                            if (isLam)
                                            {
                                                nextCharacter = (char)(GetLastCharacterSyntax(lastCharacter, byNumberBuf));
                                            }
                                            else
                                            {
                                                nextCharacter = (char)(GetSpecialCharacterSyntax(lastCharacter, byNumberBuf));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Every other held character, including digits,
                                        // punctuation and the lam-alef marker, takes the last-form
                                        // table whatever precedes it.
                                        nextCharacter = (char)(GetLastCharacterSyntax(lastCharacter, byNumberBuf));
                                    }
                                    // Computed before lastCharacter moves on, so it describes the
                                    // character written on this pass.
                                    isLam = IsUniformCharacter(lastCharacter);
                                    wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
                                    lastCharacter = character;
                                }
                                else
                                {
                                    // This is the same lam-alef merge as for the first character
                                    // of a run; nothing is written on this pass.
                                    if (IsSpecialCharacterAlef(character) && IsSpecialCharacterLam(lastCharacter))
                                    {
                                        lastCharacter = 'r';// 'r' special character
                                        isLam = true;
                                    }
                                    else
                                    {
                                        // The held character is followed by another Arabic
                                        // character or a digit, so it is inside a word. It takes
                                        // the first form when the previous character does not join
                                        // it, and the middle form otherwise.
                                        if (isLam)
                                        {
                                            nextCharacter = (char)(GetFirstCharacterSyntax(lastCharacter, byNumberBuf));
                                        }
                                        else
                                        {
                                            nextCharacter = (char)(GetMiddleCharacterSyntax(lastCharacter, byNumberBuf));
                                        }
                                        // The marker is checked by value because
                                        // IsUniformCharacter returns false for 'r'. This test
                                        // makes a letter after the merged pair take the first
                                        // form.
                                        isLam = lastCharacter == 'r' || IsUniformCharacter(lastCharacter);
                                        wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
                                        lastCharacter = character;
                                    }
                                }
                                // The insert point advances only inside a digit run, as in case 0.
                                if (isNumberPresent) tempWordsPos++;
                                break;
                        }
                        continue;
                    }
            }
            // Reached only while convert is 0. It buffers the digits and punctuation that come
            // before the first letter and picks a mode when that letter arrives.
            switch (buffer)
            {
                // First character of the message: the position, phase and buffer state all start
                // from zero.
                case 0:
                    lastCharacter = character;
                    tempWordsPos = 0;
                    numberPosition = 0;
                    isNumberPresent = false;
                    byTempWords = 0;
                    byNumberBuf = 0;
                    words = 0;
                    // A character above '~' starts an Arabic run and becomes the held character.
                    // Nothing is written until the next pass or the end of the message.
                    if (!isLetter && !isDigit && !isSpecialChar)
                    {
                        convert = 2;
                    }
                    else if (isLetter && !isDigit && !isSpecialChar)
                    {
                        convert = 1;
                    }
                    else
                    {
                        // Digits and punctuation are buffered rather than written, because their
                        // order and mapping depend on whether a Latin or an Arabic run follows.
                        wordCharacter[words] = character;
                        words++;
                        buffer++;
                    }
                    break;
                // Later buffered characters follow the same choice, without resetting state.
                default:
                    lastCharacter = character;
                    if (!isLetter && !isDigit && !isSpecialChar)
                    {
                        convert = 2;
                    }
                    else if (isLetter && !isDigit && !isSpecialChar)
                    {
                        convert = 1;
                    }
                    else
                    {
                        wordCharacter[words] = character;
                        words++;
                    }
                    break;
            }
        }

        // A message that ends on the first letter of a Latin or Arabic run still holds that
        // letter; buffered digits and punctuation are written first, as on entering the run.
        if (convert == 1 && byTempWords == 0)
        {
            for (int i = 0; i < words; i++)
            {
                wordString = wordString.Insert(tempWordsPos, wordCharacter[i].ToString());
                tempWordsPos++;
            }
            words = 0;
            // Setting byTempWords makes the final Latin write emit the held letter after the
            // buffered characters.
            byTempWords++;
        }
        else if (convert == 2 && byNumberBuf == 0)
        {
            for (int i = 0; i < words; i++)
            {
                nextCharacter = (char)(GetFirstCharacterSyntax(wordCharacter[i], byNumberBuf));
                wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
            }
            words = 0;
            byNumberBuf++;
        }

        // words is still above 0 here only when the message contained no letter at all, since
        // entering either run flushes the buffer.
        if (buffer > 0)
        {
            if (words > 0)
            {
                // Under a right-to-left current culture, such a message is mapped like Arabic
                // text, with digits becoming 0x80 to 0x89 in reversed order; "12:" gives ':',
                // 0x82, 0x81. Otherwise the characters are copied unchanged and in order.
                if (System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft)
                {
                    for (int i = 0; i < words; i++)
                    {
                        nextCharacter = (char)(GetFirstCharacterSyntax(wordCharacter[i], byNumberBuf));
                        wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
                    }
                }
                else
                {
                    for (int i = 0; i < words; i++)
                    {
                        wordString = wordString.Insert(tempWordsPos, wordCharacter[i].ToString());
                        tempWordsPos++;
                    }
                }
                words = 0;
            }
            buffer = 0;
        }

        // An Arabic run is still open, so the held character is written at the current index. It
        // takes the first form if the previous character does not join it or it is the lam-alef
        // marker, and the last form otherwise. A message ending in lam and alef gives 0xF2 here.
        if (byNumberBuf > 0)
        {
            if (isLam)
            {
                nextCharacter = (char)(GetFirstCharacterSyntax(lastCharacter, byNumberBuf));
            }
            else
            {
                nextCharacter = (char)(GetLastCharacterSyntax(lastCharacter, byNumberBuf));
            }
            wordString = wordString.Insert(tempWordsPos, nextCharacter.ToString());
            byNumberBuf = 0;
        }

        // A Latin run is still open: its held character is appended unchanged.
        if (byTempWords > 0)
        {
            wordString = wordString.Insert(tempWordsPos, lastCharacter.ToString());
            byTempWords = 0;
        }
        // Empty input skips the loop and every tail block, so an empty string is returned.
        return wordString;
    }

    /// <summary>
    /// Runs the conversion and keeps the low eight bits of each resulting character, giving one
    /// byte per character. Table values and ASCII characters already fit in a byte; any character
    /// above 0xFF keeps only its low byte.
    /// </summary>
    public static byte[] ConvertWinMessageToByte(string sMessage)
    {
        string res = ConvertWinMessageToDosMessage(sMessage);
        // unchecked makes the narrowing cast truncate rather than throw, even when the build
        // checks arithmetic overflow.
        return res.Select(n => unchecked((byte)n)).ToArray();
    }

    /// <summary>
    /// Maps one character to its first-form byte. Table entries are offsets below 0x80, and the
    /// final addition lifts them into 0x80 to 0xFF; for example, U+0628 gives 0x13 + 0x80 = 0x93.
    /// </summary>
    private static byte GetFirstCharacterSyntax(char chChar, byte byLocation)
    {
        byte byChar = 0xff;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x10;
                break;
            case '\u0628':
                byChar = 0x13;
                break;
            case '\u067E':
                byChar = 0x15;
                break;
            case '\u062A':
                byChar = 0x17;
                break;
            case '\u062B':
                byChar = 0x19;
                break;
            case '\u062C':
                byChar = 0x1b;
                break;
            case '\u0686':
                byChar = 0x1d;
                break;
            case '\u062D':
                byChar = 0x1f;
                break;
            case '\u062E':
                byChar = 0x21;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x28;
                break;
            case '\u0634':
                byChar = 0x2a;
                break;
            case '\u0635':
                byChar = 0x2c;
                break;
            case '\u0636':
                byChar = 0x2e;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x64;
                break;
            case '\u063A':
                byChar = 0x68;
                break;
            case '\u0641':
                byChar = 0x6a;
                break;
            case '\u0642':
                byChar = 0x6c;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6e;
                break;
            case '\u06AF':
                byChar = 0x70;
                break;
            case '\u0644':
                byChar = 0x73;
                break;
            case '\u0645':
                byChar = 0x75;
                break;
            case '\u0646':
                byChar = 0x77;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x7b;
                break;
            case '\u06CC':
                byChar = 0x7e;
                break;
            // U+06CC, U+0649 and U+064A share one value in this table.
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7e;
                break;

            // 'r' here is the lam-alef marker, not a Latin letter; every table maps it to 0xF2.
            case 'r':
                byChar = 0x72;
                break;

            // Digits map to 0x80 to 0x89 in all four tables.
            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;

            // The left-to-right and right-to-left marks become 0xA0 + 0x80, which wraps to 0x20, a
            // space.
            case '\u200E':
            case '\u200F':
                byChar = 0xa0;
                break;
            // Any other character keeps its low eight bits, because subtracting 0x80 here and
            // adding it back below cancels out modulo 256. For example, ':' (0x3A) becomes 0xBA,
            // then 0x3A again. This relies on unchecked arithmetic, the C# default.
            default:
                byChar = (byte)(chChar - 0x80);
                break;
        }
        // The byte cast wraps sums above 0xFF, which returns the marks and unmapped characters to
        // a low byte.
        byChar = (byte)((int)(byChar + 0x80));

        return byChar;
    }

    /// <summary>
    /// Middle-form table, used for a letter inside a word that follows a joining character. It
    /// differs from the first-form table only for U+0627, U+0639, U+063A and U+0647.
    /// </summary>
    private static byte GetMiddleCharacterSyntax(char chChar, byte byLocation)
    {
        byte byChar = 0xff;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            // Alef inside a word gets 0x91 here, against 0x90 in the first-form table.
            case '\u0627':
                byChar = 0x11;
                break;
            case '\u0628':
                byChar = 0x13;
                break;
            case '\u067E':
                byChar = 0x15;
                break;
            case '\u062A':
                byChar = 0x17;
                break;
            case '\u062B':
                byChar = 0x19;
                break;
            case '\u062C':
                byChar = 0x1b;
                break;
            case '\u0686':
                byChar = 0x1d;
                break;
            case '\u062D':
                byChar = 0x1f;
                break;
            case '\u062E':
                byChar = 0x21;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x28;
                break;
            case '\u0634':
                byChar = 0x2a;
                break;
            case '\u0635':
                byChar = 0x2c;
                break;
            case '\u0636':
                byChar = 0x2e;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x63;
                break;
            case '\u063A':
                byChar = 0x67;
                break;
            case '\u0641':
                byChar = 0x6a;
                break;
            case '\u0642':
                byChar = 0x6c;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6e;
                break;
            case '\u06AF':
                byChar = 0x70;
                break;
            case '\u0644':
                byChar = 0x73;
                break;
            case '\u0645':
                byChar = 0x75;
                break;
            case '\u0646':
                byChar = 0x77;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x7a;
                break;
            case '\u06CC':
                byChar = 0x7e;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7e;
                break;

            case 'r':
                byChar = 0x72;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;

            case '\u200E':
            case '\u200F':
                byChar = 0xa0;
                break;
            default:
                byChar = (byte)(chChar - 0x80);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return byChar;
    }

    /// <summary>
    /// Last-form table. It is used for a held character followed by punctuation, except for alef
    /// and for ain or ghain after a joining character. It is also used for a held character ending
    /// the message after a joining one. For example, U+0628 gives 0x92 here and 0x93 in the
    /// first-form table.
    /// </summary>
    private static byte GetLastCharacterSyntax(char chChar, byte byLocation)
    {
        byte byChar = 0xff;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            // U+0626 here shares the value of U+06CC and U+064A, unlike in the first-form table.
            case '\u0626':
                byChar = 0x7c;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x11;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x61;
                break;
            case '\u063A':
                byChar = 0x65;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case 'r':
                byChar = 0x72;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;

            case '\u200E':
            case '\u200F':
                byChar = 0xa0;
                break;
            default:
                byChar = (byte)(chChar - 0x80);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return byChar;
    }
    /// <summary>
    /// Word-final table for alef, ain and ghain after a joining character. It matches
    /// GetLastCharacterSyntax except for U+0639 and U+063A, which are one step higher here.
    /// </summary>
    private static byte GetSpecialCharacterSyntax(char chChar, byte byLocation)
    {
        byte byChar = 0xff;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x7c;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x11;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x62;
                break;
            case '\u063A':
                byChar = 0x66;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case 'r':
                byChar = 0x72;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;

            case '\u200E':
            case '\u200F':
                byChar = 0xa0;
                break;
            default:
                byChar = (byte)(chChar - 0x80);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return byChar;
    }
    /// <summary>
    /// Returns true for U+0621, U+0622, U+062F, U+0630, U+0631, U+0632, U+0698, U+0648, the ten
    /// digits and the space. After any of these, the next Arabic letter is given the first form
    /// rather than the middle form.
    /// </summary>
    private static bool IsUniformCharacter(char chChar)
    {
        byte byChar = 0xff;
        bool bUniform = false;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                bUniform = true;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                bUniform = true;
                break;
            case '\u0627':
                byChar = 0x10;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                bUniform = true;
                break;
            case '\u0630':
                byChar = 0x23;
                bUniform = true;
                break;
            case '\u0631':
                byChar = 0x24;
                bUniform = true;
                break;
            case '\u0632':
                byChar = 0x25;
                bUniform = true;
                break;
            case '\u0698':
                byChar = 0x26;
                bUniform = true;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x61;
                break;
            case '\u063A':
                byChar = 0x65;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                bUniform = true;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case '0':
                byChar = 0x00;
                bUniform = true;
                break;
            case '1':
                byChar = 0x01;
                bUniform = true;
                break;
            case '2':
                byChar = 0x02;
                bUniform = true;
                break;
            case '3':
                byChar = 0x03;
                bUniform = true;
                break;
            case '4':
                byChar = 0x04;
                bUniform = true;
                break;
            case '5':
                byChar = 0x05;
                bUniform = true;
                break;
            case '6':
                byChar = 0x06;
                bUniform = true;
                break;
            case '7':
                byChar = 0x07;
                bUniform = true;
                break;
            case '8':
                byChar = 0x08;
                bUniform = true;
                break;
            case '9':
                byChar = 0x09;
                bUniform = true;
                break;
            // A space returns true, so a letter after a space starts a new word. Other punctuation
            // falls to default and returns false.
            case ' ':
                bUniform = true;
                break;
            default:
                byChar = (byte)(0x20);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return bUniform;
    }
    /// <summary>
    /// Returns true only for U+0627, U+0639 and U+063A. These are the letters whose word-final form
    /// depends on the character before them.
    /// </summary>
    private static bool IsSpecialCharacter(char chChar)
    {
        byte byChar = 0xff;
        bool bSpecial = false;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x10;
                bSpecial = true;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x61;
                bSpecial = true;
                break;
            case '\u063A':
                byChar = 0x65;
                bSpecial = true;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;
            case ' ':
                break;
            default:
                byChar = (byte)(0x20);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return bSpecial;
    }
    /// <summary>
    /// Returns true only for U+0627. Together with IsSpecialCharacterLam, it detects the pair that
    /// is merged into the 'r' marker.
    /// </summary>
    private static bool IsSpecialCharacterAlef(char chChar)
    {
        byte byChar = 0xff;
        bool bSpecial = false;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x10;
                bSpecial = true;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x61;
                break;
            case '\u063A':
                byChar = 0x65;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;
            case ' ':
                break;
            default:
                byChar = (byte)(0x20);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return bSpecial;
    }
    /// <summary>
    /// Returns true only for U+0644, the first character of the pair merged into the 'r' marker.
    /// </summary>
    private static bool IsSpecialCharacterLam(char chChar)
    {
        byte byChar = 0xff;
        bool bSpecial = false;
        switch (chChar)
        {
            case '\u0622':
                byChar = 0x0d;
                break;
            case '\u0626':
                byChar = 0x0e;
                break;
            case '\u0621':
                byChar = 0x0f;
                break;
            case '\u0627':
                byChar = 0x10;
                break;
            case '\u0628':
                byChar = 0x12;
                break;
            case '\u067E':
                byChar = 0x14;
                break;
            case '\u062A':
                byChar = 0x16;
                break;
            case '\u062B':
                byChar = 0x18;
                break;
            case '\u062C':
                byChar = 0x1a;
                break;
            case '\u0686':
                byChar = 0x1c;
                break;
            case '\u062D':
                byChar = 0x1e;
                break;
            case '\u062E':
                byChar = 0x20;
                break;
            case '\u062F':
                byChar = 0x22;
                break;
            case '\u0630':
                byChar = 0x23;
                break;
            case '\u0631':
                byChar = 0x24;
                break;
            case '\u0632':
                byChar = 0x25;
                break;
            case '\u0698':
                byChar = 0x26;
                break;
            case '\u0633':
                byChar = 0x27;
                break;
            case '\u0634':
                byChar = 0x29;
                break;
            case '\u0635':
                byChar = 0x2b;
                break;
            case '\u0636':
                byChar = 0x2d;
                break;
            case '\u0637':
                byChar = 0x2f;
                break;
            case '\u0638':
                byChar = 0x60;
                break;
            case '\u0639':
                byChar = 0x61;
                break;
            case '\u063A':
                byChar = 0x65;
                break;
            case '\u0641':
                byChar = 0x69;
                break;
            case '\u0642':
                byChar = 0x6b;
                break;
            case '\u0643':
                byChar = 0x6d;
                break;
            case '\u06A9':
                byChar = 0x6d;
                break;
            case '\u06AF':
                byChar = 0x6f;
                break;
            case '\u0644':
                byChar = 0x71;
                bSpecial = true;
                break;
            case '\u0645':
                byChar = 0x74;
                break;
            case '\u0646':
                byChar = 0x76;
                break;
            case '\u0648':
                byChar = 0x78;
                break;
            case '\u0647':
                byChar = 0x79;
                break;
            case '\u06CC':
                byChar = 0x7c;
                break;
            case '\u0649':
                byChar = 0x7e;
                break;
            case '\u064A':
                byChar = 0x7c;
                break;

            case '0':
                byChar = 0x00;
                break;
            case '1':
                byChar = 0x01;
                break;
            case '2':
                byChar = 0x02;
                break;
            case '3':
                byChar = 0x03;
                break;
            case '4':
                byChar = 0x04;
                break;
            case '5':
                byChar = 0x05;
                break;
            case '6':
                byChar = 0x06;
                break;
            case '7':
                byChar = 0x07;
                break;
            case '8':
                byChar = 0x08;
                break;
            case '9':
                byChar = 0x09;
                break;
            case ' ':
                break;
            default:
                byChar = (byte)(0x20);
                break;
        }
        byChar = (byte)((int)(byChar + 0x80));

        return bSpecial;
    }
}
