/*
 * Compares an expected script parameter with a control's actual text. It returns an error message,
 * or null when the expectation holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Reflection.Emit;


namespace DevExpress.EasyTest.Framework {
    public class MultiLineComparisionHelper {

        public MultiLineComparisionHelper() {
        }
        public string Compare(string commandName, Parameter param, string actualValue, string valueCaption) {
            // For array parameters, CRLF is reduced to LF and only row Index is compared, after
            // trimming. Actual "A\r\nB" with Index 1 compares "B", while Index 2 returns the
            // incorrect-index message.
            if (param.IsArray) {
                actualValue = actualValue.Replace("\r\n", "\n");
                string[] actualLines = actualValue.Split('\n');
                if (param.Index < actualLines.Length) {
                    actualValue = actualLines[param.Index].Trim();
                }
                else {
                    return String.Format("{0}: Incorrect index (the '{1}' {2} does not contain row {3})", commandName, param.Name, valueCaption, param.Index);
                }
            }
            // Values also count as equal when they match after FormKD normalization, so a
            // full-width letter equals its ASCII form.
            bool isEqual = actualValue == param.Value || MultiCodingStringComparer(actualValue, param.Value);
            // param.IsEqual chooses between an expected-equal and an expected-different check,
            // each with its own message.
            if (isEqual != param.IsEqual) {
                if (param.IsEqual) {
                    return string.Format("{0}: Incorrect '{1}' {2} (expected value: '{3}', actual value: '{4}')", commandName, param.Name, valueCaption, param.Value, actualValue);
                }
                else {
                    return string.Format("{0}: The '{1}' {2} should not be equal to '{3}'", commandName, param.Name, valueCaption, param.Value);
                }
            }
            return null;
        }
		public static bool MultiCodingStringComparer(string strLeft, string strRight) {
			return strLeft.Normalize(NormalizationForm.FormKD) == strRight.Normalize(NormalizationForm.FormKD);
		}
		byte[] ClearHighByte(byte[] bytes) {
			List<byte> clearBytes = new List<byte>();
			bool clearNext = false;
			foreach(byte b in bytes) {
				if((byte)(b & 0x80) == 0 || clearNext) {
					clearBytes.Add((byte)(b & 0x7F));
					clearNext = false;
				} else
					clearNext = true;
			}
			return clearBytes.ToArray();
		}
    }
}
