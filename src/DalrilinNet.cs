using UnityEngine;
using System.Xml;

public static class DalrilinNet {
	/// <summary>
	/// The game server's base address; by default this machine, where the server stand-in listens.
	/// </summary>
	public static string BaseAddress = "http://127.0.0.1:8642/";

	public class Request {
		WWWForm form = new WWWForm();
		WWW www;

		public void Add(string key, string value) {
			form.AddField(key, value);
		}

		/// <summary>
		/// Sends the form to the server's action; yield on the result until the answer is in.
		/// </summary>
		public WWW Post(string action) {
			www = new WWW(BaseAddress + action, form);
			return www;
		}

		/// <summary>
		/// Null when the post went through.
		/// </summary>
		public string error {
			get { return www.error; }
		}

		public XmlElement xml {
			get {
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(www.text);
				return doc.DocumentElement;
			}
		}
	}
}
