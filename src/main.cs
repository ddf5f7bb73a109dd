/*
 * Fetches a JSON document with an HTTP GET and deserializes it into Person, whose fields set0 to
 * set20 each hold a "title|link" string. getTitle and getUrl resolve a slot number to the field
 * named "set"+sn by reflection and split that string. ControlSet reads a control's Tag as
 * "type,sn", where sn is in the same 0 to 20 range as the Person fields.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Reflection;


namespace client{
	// 控件对象
	class ControlSet{
		public int type; // 类型
		public int sn; // 序号 0~20
    	public ControlSet(Control control){
    		String tag = (control.Tag ?? "").ToString();
			// Init
			if("".Equals(tag)){
				// An empty or unset tag marks a control with no slot.
				type=-1;
				sn=-1;
				return;
			}
    		
        	// The tag must be "type,sn" with integers, so "2,5" gives type 2 and sn 5; a
        	// non-numeric part makes int.Parse throw, and a tag without a comma fails on info[1].
        	String[] info=tag.Split(',');
        	type = int.Parse(info[0]);
        	sn = int.Parse(info[1]);
    	}
	}
	
	// 数据对象
	class Person{
		// 标题|链接
		public string set20;
		public string set19;
		public string set0;
		public string set1;
		public string set2;
		public string set3;
		public string set4;
		public string set5;
		public string set6;
		public string set7;
		public string set8;
		public string set9;
		public string set10;
		public string set11;
		public string set12;
		public string set13;
		public string set14;
		public string set15;
		public string set16;
		public string set17;
		public string set18;
		// 取标题
		public string getTitle(int sn){
			Type type = this.GetType();
			//动态获得对象变量  
            FieldInfo fieldInfo = type.GetField("set"+sn);  
            //先取对象内的变量值  
            String str = (String)fieldInfo.GetValue(this);
            // Returns the text before the first '|', so "News|page" gives "News"; an sn outside 0
            // to 20 leaves fieldInfo null, and a field the JSON left null fails on Split.
            return str.Split('|')[0];
		}
		// 取链接
		public string getUrl(int sn){
			Type type = this.GetType();
			//动态获得对象变量  
            FieldInfo fieldInfo = type.GetField("set"+sn);  
            //先取对象内的变量值  
            String str = (String)fieldInfo.GetValue(this);
            String[] strs = str.Split('|');
            // With no '|' the whole string serves as both title and link; "News|page" yields
            // "page".
            if(strs.Length<=1)
            	return strs[0];
            else
            	return strs[1];
		}
	}
	
	// 数据表
	class DataList{
		public Person getData(){
			// The CLIENT_URL environment variable, when set, replaces the built-in default
			// address.
			string url = Environment.GetEnvironmentVariable("CLIENT_URL") ?? "http://203.0.113.1/?a=v3";//get方式
			string gets = HttpGet(url,"");
			JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
			// JSON keys are matched to the public fields by name, and keys absent from the reply
			// leave their fields null.
			Person person = javaScriptSerializer.Deserialize<Person>(gets);
			return person;
		}
		/// <summary>
        /// HttpWeb get（GET）
        /// </summary>
        /// <param name="Url">请求地址</param>
        /// <param name="postDataStr">请求内容</param>
        public string HttpGet(string Url, string postDataStr)
        {
            // A '?' and postDataStr are appended only when postDataStr is nonempty, so passing ""
            // requests Url unchanged.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + (postDataStr == "" ? "" : "?") + postDataStr);
            request.Method = "GET";
            request.ContentType = "text/html;charset=UTF-8";
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.GetEncoding("utf-8"));
            string retString = myStreamReader.ReadToEnd();
            myStreamReader.Close();
            myResponseStream.Close();

            return retString;
        }
	}
}
