/*
 * Five call-sign text boxes send each text change through one shared filter and then write the
 * filtered text back. The filter keeps A–Z, digits, space and '/', uppercases a–z, drops every
 * other character and looks at no more than the first 15 characters. The caret index goes through
 * the filter by reference so the caret can be placed again after the text is replaced.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;
using System.Xml.XPath;
using System.Windows.Media.Effects;
using System.Net.Sockets;
using Microsoft.Win32;

namespace prcManager {
	public partial class MainWindow : Window {
		public MainWindow() {
			InitializeComponent();
		}

		private void TestCall1Text(object sender, TextChangedEventArgs e) {
			int caretIndex = tbCall1.CaretIndex;
			tbCall1.Text = CheckAndCorrectCallText(tbCall1.Text, ref caretIndex);
			// Assigning Text moves the caret, so the adjusted index is applied afterwards.
			tbCall1.CaretIndex = caretIndex;
		}

		private void TestCall2Text(object sender, TextChangedEventArgs e) {
			int caretIndex = tbCall2.CaretIndex;
			tbCall2.Text = CheckAndCorrectCallText(tbCall2.Text, ref caretIndex);
			tbCall2.CaretIndex = caretIndex;
		}

		private void TestCall3Text(object sender, TextChangedEventArgs e) {
			int caretIndex = tbCall3.CaretIndex;
			tbCall3.Text = CheckAndCorrectCallText(tbCall3.Text, ref caretIndex);
			tbCall3.CaretIndex = caretIndex;
		}

		private void TestCall4Text(object sender, TextChangedEventArgs e) {
			int caretIndex = tbCall4.CaretIndex;
			tbCall4.Text = CheckAndCorrectCallText(tbCall4.Text, ref caretIndex);
			tbCall4.CaretIndex = caretIndex;
		}

		private void TestCall5Text(object sender, TextChangedEventArgs e) {
			int caretIndex = tbCall5.CaretIndex;
			tbCall5.Text = CheckAndCorrectCallText(tbCall5.Text, ref caretIndex);
			tbCall5.CaretIndex = caretIndex;
		}

		//Callsign has to be uppercase and no special characters
		private string CheckAndCorrectCallText(string suggestedCallText, ref int newIndex) {
			char[] newCallText = suggestedCallText.ToCharArray();
			StringBuilder sb = new StringBuilder("");
			// Characters past the fifteenth are dropped without moving the caret.
			for (int i = 0; i < Math.Min(newCallText.Length, 15); i++) {
				// Lowercase becomes uppercase by subtracting 32. For example, "ab-1" with the
				// caret at 4 becomes "AB1" with the caret at 3.
				if ((newCallText[i] >= 'A' && newCallText[i] <= 'Z') || (newCallText[i] >= '0' && newCallText[i] <= '9') || newCallText[i] == ' ' || newCallText[i] == '/')
					sb.Append(newCallText[i]);
				else if (newCallText[i] >= 'a' && newCallText[i] <= 'z')	// Uppercase
					sb.Append((char)(newCallText[i] - 32));
				else 					// Delete if not a valid character
					newIndex -= 1;
			}
			// Several removals can push the index below zero, so it is clamped at zero.
			newIndex = Math.Max(newIndex, 0);
			return sb.ToString();
		}
	}

	// serial port data states
	public enum SerialDataState { NotConnected, Idle, ReceivingData, TimeOut };
}
