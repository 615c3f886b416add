/*
 * Loads a protobuf dictionary of PayVO entries from identifier.txt once, when the static instance
 * is created, and looks entries up by pay id.
 */
using System.Collections.Generic;
using System.IO;
using ProtoBuf;

namespace SDK.Pay
{
	public class PayConfig
	{
		private static PayConfig _instance = new PayConfig();
		
		private Dictionary<string, PayVO> _dict;
		
		private string _key = string.Empty;
		
		public static PayConfig Instance
		{
			get
			{
				return PayConfig._instance;
			}
		}
		
		public PayConfig()
		{
			using (Stream stream = ConfigLoadManager.Instance.LoadFileToStream("identifier.txt"))
			{
				this._dict = Serializer.Deserialize<Dictionary<string, PayVO>>(stream);
				stream.Close();
				stream.Dispose();
			}
		}
		
		public PayVO GetPayVOById(int payid)
		{
			// Keys have the form "0_" plus the id; e.g. id 7 looks up "0_7", and a missing key
			// returns null.
			this._key = "0_" + payid;
			if (this._dict.ContainsKey(this._key))
			{
				return this._dict[this._key];
			}
			return null;
		}
	}
}
