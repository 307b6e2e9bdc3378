/*
 * Holds one system configuration entry: an optional record ID, a configuration type ID, a setting
 * type ID and a string value. The enum-based constructors fill the two type IDs from enum members
 * and leave the record ID null, while the four-integer constructor sets every field directly.
 */
using System.Data.SqlClient;

namespace UltraWave_Suite.SystemConfig
{
	public class SysConfig
	{
		private int? _SysConfigID;
		private int? _SysConfigTypeID;
		private int? _ConfigSettingTypeID;
		private string _ConfigValue = string.Empty;

		public SysConfig()
		{
		}
		
		public SysConfig(SysConfigBusinessLogic.SysConfigTypes SysConfigType, SysConfigBusinessLogic.DefaultSettings CurrentSettingType, string Value)
		{
			// GetHashCode on an int-based enum returns its numeric value, so a member equal to 3
			// stores 3.
			_SysConfigTypeID = SysConfigType.GetHashCode();
			_ConfigSettingTypeID = CurrentSettingType.GetHashCode();
			_ConfigValue = Value;
		}

		public SysConfig(SysConfigBusinessLogic.SysConfigTypes SysConfigType, SysConfigBusinessLogic.StaticTrendingDefaults CurrentSettingType, string Value)
		{
			_SysConfigTypeID = SysConfigType.GetHashCode();
			_ConfigSettingTypeID = CurrentSettingType.GetHashCode();
			_ConfigValue = Value;
		}

		public SysConfig(SysConfigBusinessLogic.SysConfigTypes SysConfigType, SysConfigBusinessLogic.StaticTrendingGraphSettings CurrentSettingType, string Value)
		{
			_SysConfigTypeID = SysConfigType.GetHashCode();
			_ConfigSettingTypeID = CurrentSettingType.GetHashCode();
			_ConfigValue = Value;
		}

		public SysConfig(SysConfigBusinessLogic.SysConfigTypes SysConfigType, SysConfigBusinessLogic.StaticTrendingOverlaySettings CurrentSettingType, string Value)
		{
			_SysConfigTypeID = SysConfigType.GetHashCode();
			_ConfigSettingTypeID = CurrentSettingType.GetHashCode();
			_ConfigValue = Value;
		}

		/// <summary>
		/// Unlike the enum constructors, this one also sets the record ID, and it takes the type
		/// IDs as plain integers without checking them against any enum.
		/// </summary>
		public SysConfig(int SysConfigID, int SysConfigSeTypeID, int CurrentSettingTypeID, string Value)
		{
			_SysConfigID = SysConfigID;
			_SysConfigTypeID = SysConfigSeTypeID;
			_ConfigSettingTypeID = CurrentSettingTypeID;
			_ConfigValue = Value;
		}

		public int? SysConfigID
		{
			get { return _SysConfigID; }
			set { _SysConfigID = value; }
		}

		public int? SysConfigTypeID
		{
			get { return _SysConfigTypeID; }
			set { _SysConfigTypeID = value; }
		}

		/// <summary>
		/// Exposes the setting type ID under a different name; it reads and writes the same field
		/// that the constructors fill.
		/// </summary>
		public int? SysConfigSettingID
		{
			get { return _ConfigSettingTypeID; }
			set { _ConfigSettingTypeID = value; }
		}

		public string ConfigValue
		{
			get { return _ConfigValue; }
			set { _ConfigValue = value; }
		}
	}

}
