using System;
using System.Linq;
using System.Text;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Text-list and byte-order helpers shared across the application.
    /// </summary>
    public class PATestStaticMethods
    {
        // This float power table was used to quickly find the power of 10 when double parsing numbers
        // that have exponents.
        private static float[] powerTable = new float[] { 1.0F, 10.0F, 100.0F, 1.0E3F, 1.0E4F, 1.0E5F, 1.0E6F, 1.0E7F, 1.0E8F, 1.0E9F, 1.0E10F, 1.0E11F, 1.0E12F, 1.0E13F, 1.0E14F, 1.0E15F, 1.0E16F, 1.0E17F, 1.0E18F, 1.0E19F, 1.0E20F, 1.0E21F, 1.0E22F, 1.0E23F, 1.0E24F, 1.0E25F, 1.0E26F, 1.0E27F, 1.0E28F, 1.0E29F, 1.0E30F, 1.0E31F, 1.0E32F, 1.0E33F, 1.0E34F, 1.0E35F, 1.0E36F, 1.0E37F, 1.0E38F };
        
        /// <remarks>
        /// This function is a modified version of the Micro-Optical Disk functions.
        /// It was modified with help from the MOD team to deal with the fact that these
        /// values were getting double-parsed. 
        /// The MODutil double parser could not be used in it's entirety because it skipped
        /// the entire string upon finding a bad character in the string. This was an issue
        /// because the function was expected to handle strings with | delimitors in them.
        /// So this is a modified version that will not break when it finds a non-numberic character.
        /// </remarks>
        public unsafe static float ParseFloat(string s)
        {
            // Pins the string so the pointer parser can scan it without copying.
            fixed (char* pstrSource = s)
            {
                return UnsafeParseFloat(pstrSource, s.Length);
            }
        }

        /// <summary>
        /// Parses the first number found in the text and ignores leading non-numeric characters, so
        /// "|-1.5e2" yields -150.
        /// </summary>
        public unsafe static float UnsafeParseFloat(char* pstrSource, int length)
        {
            float result = 0.0F;

            int top = 0;
            int digits = 0;
            bool negative = false;

            // Skip forward in the string until we find a number, minus or decimal
            for (; top < length && ((pstrSource[top] < '0' || pstrSource[top] > '9') && (pstrSource[top] != '-' && pstrSource[top] != '.'));top++) { }
            
            // Check to see if the number is negative
            if (pstrSource[top] == '-')
            {
                negative = true;
                top++;
            }

            // Continuously multiply digits by 10 until you hit a non-numeric character.
            while (top < length && pstrSource[top] >= '0' && pstrSource[top] <= '9')
            {
                digits = digits * 10 + pstrSource[top++] - '0';
            }

            // Applying the sign here lets a fraction be subtracted for negative numbers, so
            // "-1.25" gives -1 - 0.25.
            result = negative ? -digits : digits;

            // If you encounter another decimal, do a double parse
            if (top < length && pstrSource[top] == '.')
            {
                top++;
                int divisor = 1;
                digits = 0;

                // Handle strings with more than 7 characters by continuing to increment digits and
                // break out of the loop once you hit something non-numeric
                while (top < length && pstrSource[top] >= '0' && pstrSource[top] <= '9')
                {
                    // Give it 7 sigfigs to max out. After that, it's just
                    // gobbling up memory and slowing the parse to get 
                    // more accuracy than the computer can hardly ever
                    // need. --MOD
                    if (divisor < 214748364)
                    {
                        digits = digits * 10 + (pstrSource[top] - '0');
                        divisor *= 10;
                    }
                    top++;
                }

                // Combine the double parse with the single parse strings
                result = negative ? result - ((float)digits / (float)divisor) : result + ((float)digits / (float)divisor);
            }

            // Add in exponent using the power of 10 lut
            if (top < length)
            {
                if (pstrSource[top] == 'e' || pstrSource[top] == 'E')
                {
                    top++;

                    bool negativeExponent = false;
                    if (pstrSource[top] == '-')
                    {
                        negativeExponent = true;
                        top++;
                    }
                    else if (pstrSource[top] == '+')
                    {
                        top++;
                    }

                    digits = 0;
                    while (top < length && pstrSource[top] >= '0' && pstrSource[top] <= '9')
                    {
                        digits = digits * 10 + pstrSource[top++] - '0';
                    }

                    if (negativeExponent)
                        result /= GetPowerOfTen(digits);
                    else
                        result *= GetPowerOfTen(digits);
                }
            }
            return result;
        }

        public static float GetPowerOfTen(int n)
        {
            // powerTable covers exponents 0 to 38, so a larger exponent throws
            // IndexOutOfRangeException.
            return PATestStaticMethods.powerTable[n];
        }

        /// <summary>
        /// Converts a string of comma-delimited numbers into an array of floats.
        /// </summary>
        public unsafe static float[] StringToFloats(string s, int length)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }

            float[] retval = new float[length];

            if (string.IsNullOrEmpty(s) || length == 0) 
            {
                return retval;
            }

            int valueIndex = 0;
            int fieldStart = 0;
            int fieldEnd = 0;
            fixed ( char* pstrSource = s )
            {
                // Continue until we reach the end of the string
                for ( int numPos = 0; numPos < s.Length; numPos++ )
                {
                    // Check for ',' or ';' (bin delimiter)
                    if (pstrSource[numPos] != ',' && pstrSource[numPos] != ';') continue;
                    fieldEnd = numPos;

                    // Convert the character in the string up until
                    // the first comma then place it into the float
                    // array before moving on to the next character
                    // --MOD
                    retval[valueIndex++] = UnsafeParseFloat(pstrSource + fieldStart, fieldEnd - fieldStart);
                    fieldStart = fieldEnd + 1;
                }
                // The final field after the last delimiter is parsed here.
                retval[valueIndex++] = UnsafeParseFloat(pstrSource + fieldStart, s.Length - fieldStart);
            }

            return retval;
        }

        /// <summary>
        /// Converts a string of comma-delimited numbers into an array of floats.
        /// </summary>
        public unsafe static float[] StringToFloats(string s)
        {
            int length = 0;

            // Parses the whole string one character at a time looking for characters
            bool hasDigit = false; // Removes the length of the string if string holds only
            // commas or semi-colons

            fixed ( char* pstrSource = s )
            {
                for ( int i=0; i<s.Length; i++ )
                {
                    if ( pstrSource[i] == ',' || pstrSource[i] == ';' )
                    {
                        length++;
                    }
                    if ( pstrSource[i] >= '0' && pstrSource[i] <= '9' )
                    {
                        hasDigit = true;
                    }
                }
                length = hasDigit ? length + 1 : 0; // Adding one back in in case string isn't empty.
            }

            return StringToFloats( s, length );
        }

        /// <summary>
        /// Joins the values with ',' and puts ';' after every step-th value. For 5 values with step
        /// 2 the result is "a,b;c,d", because the loop only reaches length = 5 - 1 - 1 = 3 and then
        /// appends data[3]; trailing values past whole steps are dropped, so fewer values than step
        /// give an empty string.
        /// </summary>
        public static string FloatsToString(float[] data, int step)
        {
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }

            if (step < 1) 
            {
                step = 1;
            }

            StringBuilder wrapper = new StringBuilder();

            // Runs through each step'th piece of data and stuffs into a string which will be returned at the end. 
            // If a bin is completed (all of the steps for that bin have been executed - the step mod step == step-1) then
            // it will use a ';' delimiter to split them, otherwise they'll use a ','.
            int length = (data.Length - (data.Length % step) - 1); // Doing it this way will give you a remainder for the end.
            if (length < 0)
            {
                return string.Empty;
            }
            for (int i = 0; i < length; i++)
            {
                wrapper.Append( data[i] );
                if ((i % step) == (step - 1))
                {
                    wrapper.Append( ';' );
                }
                else
                {
                    wrapper.Append( ',' );
                }
            }

            // It's gotta append the last one in here so the end of the array doesn't get lost. Returns without the extra ; or , at the end.
            wrapper.Append( data[length] );
            return wrapper.ToString();
        }

        public unsafe static void SwapBytes(float[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            fixed (float* arrayPtr = array)
            {
                InternalSwapBytes((byte*)arrayPtr, array.Length * 4);
            }
        }

        public unsafe static void SwapBytes(byte[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            fixed (byte* arrayPtr = array)
            {
                InternalSwapBytes(arrayPtr, array.Length);
            }
        }

        /// <summary>
        /// Reverses each 4-byte group in place, so bytes 0 1 2 3 become 3 2 1 0. Trailing bytes
        /// that do not fill a group are left as they are.
        /// </summary>
        internal unsafe static void InternalSwapBytes(byte* p, int byteLength)
        {
            byteLength -= byteLength % 4;
            for (int index = 0; index < byteLength; index += 4)
            {
                byte b1 = p[index];
                p[index] = p[index + 3];
                p[index + 3] = b1;
                byte b2 = p[index + 1];
                p[index + 1] = p[index + 2];
                p[index + 2] = b2;
            }
        }

    }
}
