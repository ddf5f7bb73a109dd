/*
 * Builds a 3-by-7 grid of buttons; on load it fetches data, titles each tagged button and makes a
 * click open that button's link.
 */
using System;
using System.Windows.Forms;

namespace client{
	// 主窗口
	class Form1 : Form{
		public Form1(){
			Text = "client";
			ClientSize = new System.Drawing.Size(360, 210);
			// 21个按钮, 3列7行
			for(int i=0;i<21;i++){
				Button button = new Button();
				button.Tag = "1,"+i;
				// Button 7 goes to column 7%3=1 and row 7/3=2, so it sits at (120, 60).
				button.SetBounds(i%3*120, i/3*30, 120, 30);
				Controls.Add(button);
			}
			Load += new EventHandler(Form1_Load);
		}
		// 取数据, 填标题, 点击开链接
		private void Form1_Load(object sender, EventArgs e){
			Person person = new DataList().getData();
			foreach(Control control in Controls){
				ControlSet set = new ControlSet(control);
				// A Tag that doesn't parse yields type -1, and that control is skipped.
				if(set.type==-1)
					continue;
				control.Text = person.getTitle(set.sn);
				// set is declared inside the loop, so each handler keeps its own number.
				control.Click += delegate{ open(person.getUrl(set.sn)); };
			}
		}
		// 打开链接
		private void open(String url){
			try{
				System.Diagnostics.Process.Start(url);
			}catch(System.ComponentModel.Win32Exception){
				// Mono 不把链接交给 xdg-open
				System.Diagnostics.Process.Start("xdg-open", url);
			}
		}
	}
}
