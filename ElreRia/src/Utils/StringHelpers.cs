using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
   public static class StringHelpers
   {
      public static string Base64Encode(this string value)
      {
         return Base64Encode(value, Encoding.UTF8);
      }

      /// <summary>
      /// Encodes a specified string value to Base64 string format based on specified encoding.
      /// </summary>
      /// <param name="value">Input value.</param>
      /// <param name="encoding">Encoding scheme to be used.</param>
      /// <returns>Base64 encoded string value.</returns>
      public static string Base64Encode(this string value, Encoding encoding)
      {
         if (value == null)
         {
            return (null);
         }

         var data = encoding.GetBytes(value);
         return (Convert.ToBase64String(data));
      }

      public static string Base64Decode(this string value)
      {
         return Base64Decode(value, Encoding.UTF8);
      }

      /// <summary>
      /// Decodes a Base64 encoded string based on specified encoding.
      /// </summary>
      /// <param name="value">Base64 encoded value.</param>
      /// <param name="encoding">Encoding scheme to be used.</param>
      /// <returns>Decoded string value.</returns>
      public static string Base64Decode(this string value, Encoding encoding)
      {
         if (value == null)
         {
            return (null);
         }

         var data = Convert.FromBase64String(value);
         return (encoding.GetString(data));
      }

      public static void CopyTo(this string value, Array array, int offset, int length)
      {
         if (value == null)
         {
            return;
         }

         CopyTo(value, array, offset, length, Encoding.UTF8);
      }

      /// <summary>
      /// Copies the elements of this string into a specified array (using specified encoding). 
      /// </summary>
      /// <param name="value">Input string.</param>
      /// <param name="array">The array into which this string's elements are copied.</param>
      /// <param name="offset">The offset into the destination array.</param>
      /// <param name="length">The number of elements in this string to copy (length of destination array returned by specified 
      /// encoding must not exceed this value).</param>
      /// <param name="encoding">Encoding scheme to be used.</param>
      public static void CopyTo(this string value, Array array, int offset, int length, Encoding encoding)
      {
         if (value == null)
         {
            return;
         }

         var data = encoding.GetBytes
         (
            value.ToCharArray(0, length < value.Length ? length : value.Length)
         );

         data.CopyTo(array, offset);
      }

      public static bool IsGuid(this string value)
      {
         if (string.IsNullOrWhiteSpace(value))
            throw new ArgumentNullException("Input string must not be empty.");

         Guid newGuid;
         return Guid.TryParse(value, out newGuid);
      }

      /// <summary>
      /// Returns a string that contains a specified number of characters starting from first position of this string.
      /// </summary>
      /// <param name="value">Input string.</param>
      /// <param name="length">Number of characters included in the returned string.</param>
      /// <returns>String containing specified number of characters starting from first position of this string.</returns>
      public static string Left(this string value, int length)
      {
         if (value == null)
         {
            return ("");
         }

         if (length > value.Length)
         {
            return (value);
         }

         return (value.Substring(0, length));
      }

      /// <summary>
      /// Returns a string that contains a specified number of characters starting from last position of this string.
      /// </summary>
      /// <param name="value">Input string.</param>
      /// <param name="length">Number of characters included in the returned string.</param>
      /// <returns>String containing specified number of characters starting from last position of this string.</returns>
      public static string Right(this string value, int length)
      {
         if (value == null)
         {
            return ("");
         }

         if (length > value.Length)
         {
            return (value);
         }

         return (value.Substring(value.Length - length, length));
      }

      public static byte[] ToBytes(this string value)
      {
         return ToBytes(value, value.Length);
      }

      public static byte[] ToBytes(this string value, int length)
      {
         return ToBytes(value, length, Encoding.UTF8);
      }

      public static byte[] ToBytes(this string value, int length, Encoding encoding)
      {
         return ToBytes(value, length, encoding, encoding);
      }

      public static byte[] ToBytes(this string value, Encoding encoding)
      {
         return ToBytes(value, value.Length, encoding);
      }

      public static byte[] ToBytes(this string value, Encoding srcEncoding, Encoding dstEncoding)
      {
         return ToBytes(value, value.Length, srcEncoding, dstEncoding);
      }

      /// <summary>
      /// Converts a specified number of consecutive characters contained in this string into an array of bytes using a specified
      /// encoding scheme. Encoding into the result is performed only if specified source and destination encoding schemes are
      /// different. The length of the resulting array of bytes will always correspond to the specified length parameter i.e. the
      /// resulting array will be resized if it has to be.
      /// </summary>
      /// <param name="value">Input string.</param>
      /// <param name="length">Number of characters to convert.</param>
      /// <param name="srcEncoding">Source encoding scheme.</param>
      /// <param name="dstEncoding">Destination encoding scheme.</param>
      /// <returns>Specified number of characters contained in this string converted into an array of bytes using specified encoding
      /// scheme or <b>null</b> if this string is null.</returns>
      public static byte[] ToBytes(this string value, int length, Encoding srcEncoding, Encoding dstEncoding)
      {
         if (value == null)
         {
            return (null);
         }

         var data = srcEncoding.GetBytes
         (
            value.ToCharArray(0, length < value.Length ? length : value.Length)
         );

         if (!Equals(srcEncoding, dstEncoding))
         {
            // Encode into result if source and destination encoding schemes are different
            var result = Encoding.Convert(srcEncoding, dstEncoding, data);
            Interlocked.Exchange(ref data, result);
         }

         if (length != value.Length && data.Length != length)
         {
            // Ensure that length of the result corresponds to the specified length because all three range checks (src, dst and result
            // of conversion when src enc != dst enc) cannot guarantee the correct length
            Array.Resize(ref data, length);
         }

         return (data);
      }

      public static string ToString(char[] value)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, Encoding.UTF8));
      }

      public static string ToString(char[] value, Encoding encoding)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(encoding.GetBytes(value), encoding));
      }

      public static string ToString(byte[] value)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, 0, value.Length, Encoding.UTF8));
      }

      public static string ToString(byte[] value, Encoding encoding)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, 0, value.Length, encoding));
      }

      public static string ToString(byte[] value, int index)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, index, value.Length - index, Encoding.UTF8));
      }

      public static string ToString(byte[] value, int index, Encoding encoding)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, index, value.Length - index, encoding));
      }

      public static string ToString(byte[] value, int index, int length)
      {
         if (value == null)
         {
            return ("");
         }

         return (ToString(value, index, length, Encoding.UTF8));
      }

      public static string ToString(byte[] value, int index, int length, Encoding encoding)
      {
         if (value == null)
         {
            return ("");
         }

         length = index + length <= value.Length ? length : value.Length - index;

         if (length < 0)
         {
            // Prevent illegal index and length specifications
            index = 0;
            length = value.Length;
         }

         // Trim nullchars
         var output = encoding.GetString(value, index, length).Trim(char.ConvertFromUtf32(0).ToCharArray());
         return (output);
      }

      /// <summary>
      /// Truncates a string to a maximum specified length.
      /// </summary>
      /// <param name="value">String value to truncated.</param>
      /// <param name="maxLength">Maximum length of string.</param>
      /// <returns>Returns truncated string.</returns>
      public static string Truncate(this string value, int maxLength)
      {
         if (value == null)
         {
            return "";
         }

         maxLength = Math.Min(maxLength, value.Length);

         if (maxLength <= 0)
         {
            return "";
         }

         return (value.Substring(0, maxLength));
      }

      /// <summary>
      /// Truncates a string to a maximum specified length, from the right. 
      /// </summary>
      /// <param name="value">String value to truncated.</param>
      /// <param name="maxLength">Maximum length of string.</param>
      /// <returns>Returns truncated string.</returns>
      public static string TruncateRight(this string value, int maxLength)
      {
         if (value == null)
         {
            return "";
         }

         maxLength = Math.Min(maxLength, value.Length);

         if (maxLength <= 0)
         {
            return "";
         }

         return (value.Substring(value.Length - maxLength, maxLength));
      }

      public static string GetStandardTimecodeFormat(string text)
      {
         var length = text.Length;
         return length <= 11 ? text : text.Substring(0, 11);
      }

      public static string MakeStringNotNull(string value)
      {
         return !String.IsNullOrEmpty(value) ? value : String.Empty;
      }

      public static string GetPersonalNoteCreationDateString(IPersonalNote personalNote)
      {
         return $"Creation Date: {personalNote.CreationDate.ToString("MM/dd/yy hh:mm tt", CultureInfo.GetCultureInfo("en-US"))}";
      }

      public static bool IsIpAddress(string ipString)
      {
         if (String.IsNullOrWhiteSpace(ipString))
         {
            return false;
         }

         var splitValues = ipString.Split('.');
         if (splitValues.Length != 4)
         {
            return false;
         }

         byte tempForParsing;
         return splitValues.All(r => byte.TryParse(r, out tempForParsing));
      }

      public static string ConvertHostNameToIpAddress(string hostName)
      {
         if (IsIpAddress(hostName))
            return hostName;

         try
         {
            return Dns.GetHostAddresses(hostName).First(x => x.AddressFamily == AddressFamily.InterNetwork).ToString();
         }
         catch (Exception)
         {
            return null;
         }
      }

      public static string RemoveLastCharsFromString(this string value, int numberOfCharsToBeRemoved)
      {
         return value.Remove(value.Length - numberOfCharsToBeRemoved);
      }

      public static string AddDotBetweenTimecode(this string timecode)
      {
         return AddCharBetweenNumbers(timecode, '.');
      }

      public static string AddHyphenBetweenTimecode(this string timecode)
      {
         return AddCharBetweenNumbers(timecode, '-');
      }

      public static string AddUnderscoreBetweenTimecode(this string timecode)
      {
         return AddCharBetweenNumbers(timecode, '_');
      }

      public static string AddCharBetweenNumbers(string timecode, char newChar)
      {
         var formattedTimecode = string.Empty;
         for (var i = 0; i < timecode.Length; i++)
         {
            if (i % 2 == 0 && i != 0)
            {
               formattedTimecode += newChar;
            }

            formattedTimecode += timecode[i];
         }
         return formattedTimecode;
      }

      public static string GetTimecodeNumbersOnly(this MresTimecode timecode)
      {
         return new string(timecode.Text.Where(char.IsDigit).ToArray());
      }

      public static string RemoveNewLineFromString(string value)
      {
         if (string.IsNullOrEmpty(value))
            return value;
         value = value.Replace("\r", string.Empty);
         value = value.Replace("\n", string.Empty);
         return value;
      }
   }
}
