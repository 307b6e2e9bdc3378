/*
 * Derives display text for a schema from a code shaped as type, underscore, server; SchemaText is
 * recomputed from SchemaCode on every read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using UltraWave_Suite.Base_Classes.License;

namespace UltraWave_Suite.SystemConfig
{
	public class Schema
	{
		private string _Code = string.Empty;
		private string _Text = string.Empty;

		public Schema()
		{
		}

		public string SchemaCode
		{
			get { return _Code; }
			set { _Code = value; }
		}

		public string SchemaText
		{
			get { return GetSchemaText(); }
			set { _Text = value; }
		}

		private string GetSchemaText()
		{
			string SchemaText = string.Empty;

			// Splits at the first underscore, so "A_srv_1" gives type "A" and server "srv_1"; a
			// code with no underscore is shown unchanged.
			if (SchemaCode.IndexOf("_") >= 0)
			{
				string ServerName = SchemaCode.Substring(SchemaCode.IndexOf("_") + 1);
				string SchemaType = SchemaCode.Substring(0, SchemaCode.IndexOf("_"));
				// The server name is compared without regard to case, so "X_Default" yields
				// "datafolder(X)" unless X exactly equals the serial number.
				if (ServerName.ToLower() == "default")
				{
					if (SchemaType == LicenseLogic.p_SerialNumber)
					{
						SchemaText = "mydatafolder";
					}
					else
					{
						SchemaText = "datafolder(" + SchemaType + ")";
					}
				}
				else
				{
					SchemaText = ServerName + "(" + SchemaType + ")";
				}
			}
			else
			{
				SchemaText = SchemaCode;
			}

			return SchemaText;
		}
	}
}
