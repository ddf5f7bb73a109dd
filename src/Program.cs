/*
 * Starts the message loop with the main window.
 */
using System;
using System.Windows.Forms;

namespace client{
	static class Program{
		// 入口
		[STAThread]
		static void Main(){
			Application.Run(new Form1());
		}
	}
}
