/*
 * Runs the real form against a local listener that serves one JSON reply of 21 entries, then
 * checks the titles, a click's link and the Tag rules.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace client{
	public class Tests{
		// 21条: t0|http://l/0 .. t19|http://l/19, t20 无 '|'
		static Form1 show(int port){
			// The listener answers once and then stops, so each test uses its own port.
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:"+port+"/");
			listener.Start();
			new Thread(() => {
				HttpListenerContext context = listener.GetContext();
				StringBuilder json = new StringBuilder("{");
				for(int i=0;i<20;i++)
					json.Append("\"set"+i+"\":\"t"+i+"|http://l/"+i+"\",");
				// set20 has no '|'; per the rules test, such a value also serves as the URL.
				byte[] data = Encoding.UTF8.GetBytes(json+"\"set20\":\"t20\"}");
				// Mono 的 HttpListener 在 Stop 时会往保持的连接上再写一个响应
				context.Response.KeepAlive = false;
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
				listener.Stop();
			}).Start();
			// Set before Show, since Show raises Load, which fetches the data.
			Environment.SetEnvironmentVariable("CLIENT_URL", "http://127.0.0.1:"+port+"/?a=v3");
			Form1 form = new Form1();
			form.Show();
			return form;
		}

		[Fact]
		public void showsTitles(){
			Form1 form = show(18231);
			for(int i=0;i<21;i++)
				Assert.Equal("t"+i, form.Controls[i].Text);
			form.Close();
		}

		[Fact]
		public void clickOpensLink(){
			String dir = Path.Combine(Path.GetTempPath(), "xdg"+Guid.NewGuid());
			Directory.CreateDirectory(dir);
			String script = Path.Combine(dir, "xdg-open");
			// A fake xdg-open placed first on PATH writes its argument to a file.
			File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \""+dir+"/url\"\n");
			System.Diagnostics.Process.Start("chmod", "+x "+script).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", dir+":"+Environment.GetEnvironmentVariable("PATH"));
			Form1 form = show(18232);
			((Button)form.Controls[5]).PerformClick();
			String url = Path.Combine(dir, "url");
			// Polls for up to ten seconds; the extra sleep lets the write finish.
			for(int i=0;i<100 && !File.Exists(url);i++)
				Thread.Sleep(100);
			Thread.Sleep(100);
			// Controls[5] is tagged "1,5", and echo adds the newline.
			Assert.Equal("http://l/5\n", File.ReadAllText(url));
			form.Close();
		}

		[Fact]
		public void rules(){
			// "2,5" splits into type 2 and number 5.
			ControlSet set = new ControlSet(new Control(){ Tag="2,5" });
			Assert.Equal(2, set.type);
			Assert.Equal(5, set.sn);
			set = new ControlSet(new Control(){ Tag="" });
			Assert.Equal(-1, set.type);
			Assert.Equal(-1, set.sn);
			Assert.Equal(-1, new ControlSet(new Control()).type);
			Assert.Equal("t3", new Person(){ set3="t3" }.getUrl(3));
		}
	}
}
