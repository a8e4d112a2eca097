// Stand-in for the Unity engine: PlayerPrefs in a plain text file, WWW posting over HTTP, and this
// machine's SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, a line "key=value" each, read on first use.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			string text;
			int value;
			return Values.TryGetValue(key, out text) && int.TryParse(text, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		public string error;
		public string text = "";

		public WWW(string url, WWWForm form) { request = Send(url, form); }

		async Task Send(string url, WWWForm form) {
			try {
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (HttpRequestException e) {
				error = e.Message;
			}
		}

		/// <summary>
		/// Game time stands still while a frame runs, so the frame that asks waits the answer out.
		/// </summary>
		public bool isDone { get { request.Wait(); return true; } }
	}

	public enum DeviceType { Desktop }

	/// <summary>
	/// This machine's figures where .NET has them; there is no graphics device, so those say so.
	/// </summary>
	public static class SystemInfo {
		public static readonly string deviceModel = RuntimeInformation.OSArchitecture + " computer";
		public static readonly string deviceName = Environment.MachineName;
		public static readonly DeviceType deviceType = DeviceType.Desktop;
		/// <summary>
		/// Unity gives a fixed identifier per device; here it is a SHA-1 of the machine and user
		/// names, so each user account on one machine counts as a different device.
		/// </summary>
		public static readonly string deviceUniqueIdentifier = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName)));
		public static readonly string graphicsDeviceName = "No graphics device", graphicsDeviceVendor = "No graphics device", graphicsDeviceVersion = "No graphics device";
		/// <summary>
		/// All zero or false here, where Unity reports the device's actual graphics and hardware
		/// support.
		/// </summary>
		public static readonly int graphicsDeviceID, graphicsDeviceVendorID, graphicsMemorySize, graphicsPixelFillrate, graphicsShaderLevel, supportedRenderTargetCount;
		public static readonly bool supports3DTextures, supportsAccelerometer, supportsComputeShaders, supportsGyroscope, supportsImageEffects, supportsInstancing, supportsLocationService, supportsRenderTextures, supportsShadows, supportsVertexPrograms, supportsVibration;
		public static readonly string operatingSystem = RuntimeInformation.OSDescription;
		public static readonly int processorCount = Environment.ProcessorCount;
		public static readonly string processorType = RuntimeInformation.ProcessArchitecture.ToString();
		/// <summary>
		/// The memory the .NET runtime may use, in megabytes, which can be less than the physical
		/// memory Unity reports.
		/// </summary>
		public static readonly int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
	}
}
