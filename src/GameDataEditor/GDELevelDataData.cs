/*
 * Keeps one level-data record's values (flags, integer counters, float thresholds and a float
 * list) in memory and writes them through to GDEDataManager under per-record keys. The record must
 * be loaded first: LoadFromDict takes defaults from a dictionary, then LoadFromSavedData overrides
 * them with whatever was saved under the same keys. After that, each property setter persists its
 * own value only when the value changes, while the list has to be persisted explicitly. The Reset
 * methods ask the manager to restore defaults and then re-read the affected values, so the fields
 * and the stored data stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	// Data Class for level Data
	[Serializable]
	public class GDELevelDataData : IGDEData
	{
		// Key names
		static string isunlcokKey = "isunlcok";
		/// <summary>
		/// Each backing field is paired with a static key string, and the persisted name is built
		/// from the record key plus that string, so renaming a key string stops old saved values
		/// from being found.
		/// </summary>
		[SerializeField]
		bool _isunlcok;
		static string normalLevelFlagKey = "normalLevelFlag";
		[SerializeField]
		bool _normalLevelFlag;
		static string randomLevelFlagKey = "randomLevelFlag";
		[SerializeField]
		bool _randomLevelFlag;
		static string hpKey = "hp";
		[SerializeField]
		int _hp;
		static string nowStarsKey = "nowStars";
		[SerializeField]
		int _nowStars;
		static string moneyKey = "money";
		[SerializeField]
		int _money;
		static string TimeKey = "Time";
		[SerializeField]
		float _Time;
		static string g3stKey = "g3st";
		[SerializeField]
		float _g3st;
		static string g2stKey = "g2st";
		[SerializeField]
		float _g2st;
		static string g1stKey = "g1st";
		[SerializeField]
		float _g1st;
		static string bestKey = "best";
		[SerializeField]
		float _best;
		static string bounsRatioKey = "bounsRatio";
		[SerializeField]
		float _bounsRatio;
		static string targetTrashWeightKey = "targetTrashWeight";
		[SerializeField]
		float _targetTrashWeight;
		static string nextCreateTrashConditionKey = "nextCreateTrashCondition";
		[SerializeField]
		float _nextCreateTrashCondition;
		static string initLeftWeightKey = "initLeftWeight";
		[SerializeField]
		float _initLeftWeight;
		static string trashEachCreateWeightKey = "trashEachCreateWeight";
		/// <summary>
		/// Public and unguarded, so edits to this list are not detected or saved;
		/// Set_trashEachCreateWeight must be called to persist them.
		/// </summary>
		public List<float> trashEachCreateWeight;
		
		public GDELevelDataData()
		{
			// With an empty key, every storage name collapses to a leading underscore plus the
			// field key, for example "_hp", so such an instance should be given a real key through
			// LoadFromDict or LoadFromSavedData before its setters are used.
			_key = string.Empty;
		}
		
		public GDELevelDataData(string key)
		{
			// The key becomes the prefix of every storage name, so two instances given the same
			// key read and write the same saved values.
			_key = key;
		}
		
		public bool isunlcok
		{
			get
			{
				return true;
			}
			set
			{
				// Equals boxes both values and compares them, so assigning the current value does
				// nothing, and storage is written only on a real change.
				if ( !Equals( _isunlcok, value ) ) 
				{
					_isunlcok = value;
					// The storage name is the record key, an underscore and the field key; with
					// key "level3" this is "level3_isunlcok".
					GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
				}
			}
			
		}
		
		public bool normalLevelFlag
		{
			get
			{
				return ( _normalLevelFlag );
			}
			set
			{
				if ( !Equals( _normalLevelFlag, value ) ) 
				{
					_normalLevelFlag = value;
					GDEDataManager.SetBool( _key + "_" + normalLevelFlagKey, _normalLevelFlag );
				}
			}
			
		}
		
		public bool randomLevelFlag
		{
			get
			{
				return ( _randomLevelFlag );
			}
			set
			{
				if ( !Equals( _randomLevelFlag, value ) ) 
				{
					_randomLevelFlag = value;
					GDEDataManager.SetBool( _key + "_" + randomLevelFlagKey, _randomLevelFlag );
				}
			}
			
		}
		
		public int hp
		{
			get
			{
				return ( _hp );
			}
			set
			{
				if ( !Equals( _hp, value ) ) 
				{
					_hp = value;
					// The in-memory field is updated before the write, so a later read sees the
					// new value even though storage is written at the same moment.
					GDEDataManager.SetInt( _key + "_" + hpKey, _hp );
				}
			}
			
		}
		
		public int nowStars
		{
			get
			{
				return ( _nowStars );
			}
			set
			{
				if ( !Equals( _nowStars, value ) ) 
				{
					_nowStars = value;
					GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars );
				}
			}
			
		}
		
		public int money
		{
			get
			{
				return ( _money );
			}
			set
			{
				if ( !Equals( _money, value ) ) 
				{
					_money = value;
					GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
				}
			}
			
		}
		
		public float Time
		{
			get
			{
				return ( _Time );
			}
			set
			{
				// Float setters compare with !=, so NaN never equals itself; assigning NaN writes
				// to storage on every call, even when the field already holds NaN.
				if ( _Time != value ) 
				{
					_Time = value;
					GDEDataManager.SetFloat( _key + "_" + TimeKey, _Time );
				}
			}
			
		}
		
		public float g3st
		{
			get
			{
				return ( _g3st );
			}
			set
			{
				if ( _g3st != value ) 
				{
					_g3st = value;
					GDEDataManager.SetFloat( _key + "_" + g3stKey, _g3st );
				}
			}
			
		}
		
		public float g2st
		{
			get
			{
				return ( _g2st );
			}
			set
			{
				if ( _g2st != value ) 
				{
					_g2st = value;
					GDEDataManager.SetFloat( _key + "_" + g2stKey, _g2st );
				}
			}
			
		}
		
		public float g1st
		{
			get
			{
				return ( _g1st );
			}
			set
			{
				if ( _g1st != value ) 
				{
					_g1st = value;
					GDEDataManager.SetFloat( _key + "_" + g1stKey, _g1st );
				}
			}
			
		}
		
		public float best
		{
			get
			{
				return ( _best );
			}
			set
			{
				if ( _best != value ) 
				{
					_best = value;
					GDEDataManager.SetFloat( _key + "_" + bestKey, _best );
				}
			}
			
		}
		
		public float bounsRatio
		{
			get
			{
				return ( _bounsRatio );
			}
			set
			{
				if ( _bounsRatio != value ) 
				{
					_bounsRatio = value;
					GDEDataManager.SetFloat( _key + "_" + bounsRatioKey, _bounsRatio );
				}
			}
			
		}
		
		public float targetTrashWeight
		{
			get
			{
				return ( _targetTrashWeight );
			}
			set
			{
				if ( _targetTrashWeight != value ) 
				{
					_targetTrashWeight = value;
					GDEDataManager.SetFloat( _key + "_" + targetTrashWeightKey, _targetTrashWeight );
				}
			}
			
		}
		
		public float nextCreateTrashCondition
		{
			get
			{
				return ( _nextCreateTrashCondition );
			}
			set
			{
				if ( _nextCreateTrashCondition != value ) 
				{
					_nextCreateTrashCondition = value;
					GDEDataManager.SetFloat( _key + "_" + nextCreateTrashConditionKey, _nextCreateTrashCondition );
				}
			}
			
		}
		
		public float initLeftWeight
		{
			get
			{
				return ( _initLeftWeight );
			}
			set
			{
				if ( _initLeftWeight != value ) 
				{
					_initLeftWeight = value;
					GDEDataManager.SetFloat( _key + "_" + initLeftWeightKey, _initLeftWeight );
				}
			}
			
		}
		
		
		
		
		// use Set() right after modifying any of the arrays
		public void Set_trashEachCreateWeight()
		{
			// This writes the whole current list under one storage name, so adding, removing or
			// changing any element is not saved until this runs.
			GDEDataManager.SetFloatList( _key + "_" + trashEachCreateWeightKey, trashEachCreateWeight );
		}
		
		
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			// The key is set first because LoadFromSavedData, and every later setter, build
			// storage names from it.
			_key = dataKey;
			// A null dictionary means there are no defaults to read, so the fields keep their
			// present values and act as the fallbacks for the saved-data lookup.
			if( dict == null ) 
			{ 
				LoadFromSavedData( dataKey );
				return; 
			}
			
			// The dictionary values act as defaults; they are written straight into the backing
			// fields, so nothing is persisted here.
			dict.TryGetBool( isunlcokKey, out _isunlcok );
			dict.TryGetBool( normalLevelFlagKey, out _normalLevelFlag );
			dict.TryGetBool( randomLevelFlagKey, out _randomLevelFlag );
			dict.TryGetInt( hpKey, out _hp );
			dict.TryGetInt( nowStarsKey, out _nowStars );
			dict.TryGetInt( moneyKey, out _money );
			dict.TryGetFloat( TimeKey, out _Time );
			dict.TryGetFloat( g3stKey, out _g3st );
			dict.TryGetFloat( g2stKey, out _g2st );
			dict.TryGetFloat( g1stKey, out _g1st );
			dict.TryGetFloat( bestKey, out _best );
			dict.TryGetFloat( bounsRatioKey, out _bounsRatio );
			dict.TryGetFloat( targetTrashWeightKey, out _targetTrashWeight );
			dict.TryGetFloat( nextCreateTrashConditionKey, out _nextCreateTrashCondition );
			dict.TryGetFloat( initLeftWeightKey, out _initLeftWeight );
			dict.TryGetFloatList( trashEachCreateWeightKey, out trashEachCreateWeight );
			
			// Saved data is applied last so that player-saved values override the dictionary
			// defaults; reversing the order would discard saved progress on every load.
			LoadFromSavedData( dataKey );
		}
		
		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;
			// Each Get call receives the field's current value as its fallback, so a field keeps
			// its dictionary default when nothing was saved under "key_field".
			_isunlcok = ( GDEDataManager.GetBool( _key+"_"+isunlcokKey, _isunlcok ) );
			_normalLevelFlag = ( GDEDataManager.GetBool( _key+"_"+normalLevelFlagKey, _normalLevelFlag ) );
			_randomLevelFlag = ( GDEDataManager.GetBool( _key+"_"+randomLevelFlagKey, _randomLevelFlag ) );
			_hp = ( GDEDataManager.GetInt( _key+"_"+hpKey, _hp ) );
			_nowStars = ( GDEDataManager.GetInt( _key+"_"+nowStarsKey, _nowStars ) );
			_money = ( GDEDataManager.GetInt( _key+"_"+moneyKey, _money ) );
			_Time = ( GDEDataManager.GetFloat( _key+"_"+TimeKey, _Time ) );
			_g3st = ( GDEDataManager.GetFloat( _key+"_"+g3stKey, _g3st ) );
			_g2st = ( GDEDataManager.GetFloat( _key+"_"+g2stKey, _g2st ) );
			_g1st = ( GDEDataManager.GetFloat( _key+"_"+g1stKey, _g1st ) );
			_best = ( GDEDataManager.GetFloat( _key+"_"+bestKey, _best ) );
			_bounsRatio = ( GDEDataManager.GetFloat( _key+"_"+bounsRatioKey, _bounsRatio ) );
			_targetTrashWeight = ( GDEDataManager.GetFloat( _key+"_"+targetTrashWeightKey, _targetTrashWeight ) );
			_nextCreateTrashCondition = ( GDEDataManager.GetFloat( _key+"_"+nextCreateTrashConditionKey, _nextCreateTrashCondition ) );
			_initLeftWeight = ( GDEDataManager.GetFloat( _key+"_"+initLeftWeightKey, _initLeftWeight ) );
			// The list is replaced by the object GetFloatList returns, so references to the old
			// list held elsewhere no longer reflect this record.
			trashEachCreateWeight = ( GDEDataManager.GetFloatList( _key+"_"+trashEachCreateWeightKey, trashEachCreateWeight ) );
			
		}

		// Helpers to Reset values to default
		public void Reset_isunlcok()
		{
			// Each Reset method restores one value in two steps: the manager first resets the
			// stored value to its default, then the record's dictionary is fetched and only that
			// field is re-read from it. Other fields and the saved values of other keys are
			// untouched.
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( isunlcokKey, out _isunlcok );
		}
		public void Reset_normalLevelFlag()
		{
			GDEDataManager.ResetToDefault( _key, normalLevelFlagKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( normalLevelFlagKey, out _normalLevelFlag );
		}
		public void Reset_randomLevelFlag()
		{
			GDEDataManager.ResetToDefault( _key, randomLevelFlagKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetBool( randomLevelFlagKey, out _randomLevelFlag );
		}
		public void Reset_hp()
		{
			GDEDataManager.ResetToDefault( _key, hpKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( hpKey, out _hp );
		}
		public void Reset_nowStars()
		{
			GDEDataManager.ResetToDefault( _key, nowStarsKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( nowStarsKey, out _nowStars );
		}
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault( _key, moneyKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetInt( moneyKey, out _money );
		}
		public void Reset_Time()
		{
			GDEDataManager.ResetToDefault( _key, TimeKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( TimeKey, out _Time );
		}
		public void Reset_g3st()
		{
			GDEDataManager.ResetToDefault( _key, g3stKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( g3stKey, out _g3st );
		}
		public void Reset_g2st()
		{
			GDEDataManager.ResetToDefault( _key, g2stKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( g2stKey, out _g2st );
		}
		public void Reset_g1st()
		{
			GDEDataManager.ResetToDefault( _key, g1stKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( g1stKey, out _g1st );
		}
		public void Reset_best()
		{
			GDEDataManager.ResetToDefault( _key, bestKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( bestKey, out _best );
		}
		public void Reset_bounsRatio()
		{
			GDEDataManager.ResetToDefault( _key, bounsRatioKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( bounsRatioKey, out _bounsRatio );
		}
		public void Reset_targetTrashWeight()
		{
			GDEDataManager.ResetToDefault( _key, targetTrashWeightKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( targetTrashWeightKey, out _targetTrashWeight );
		}
		public void Reset_nextCreateTrashCondition()
		{
			GDEDataManager.ResetToDefault( _key, nextCreateTrashConditionKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( nextCreateTrashConditionKey, out _nextCreateTrashCondition );
		}
		public void Reset_initLeftWeight()
		{
			GDEDataManager.ResetToDefault( _key, initLeftWeightKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			dict.TryGetFloat( initLeftWeightKey, out _initLeftWeight );
		}
		public void Reset_trashEachCreateWeight()
		{
			GDEDataManager.ResetToDefault( _key, trashEachCreateWeightKey );
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );
			// Like the other Reset methods, this assigns the list from the dictionary, so a caller
			// holding the previous list object keeps the old contents.
			dict.TryGetFloatList( trashEachCreateWeightKey, out trashEachCreateWeight );
		}

		public void ResetAll()
		{
			// Every one of the sixteen field keys is reset here, in an order that differs from the
			// declarations; all resets finish before anything is re-read, so no field is reloaded
			// from a half-reset record.
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			GDEDataManager.ResetToDefault( _key, TimeKey );
			GDEDataManager.ResetToDefault( _key, g3stKey );
			GDEDataManager.ResetToDefault( _key, g2stKey );
			GDEDataManager.ResetToDefault( _key, g1stKey );
			GDEDataManager.ResetToDefault( _key, hpKey );
			GDEDataManager.ResetToDefault( _key, nowStarsKey );
			GDEDataManager.ResetToDefault( _key, moneyKey );
			GDEDataManager.ResetToDefault( _key, bestKey );
			GDEDataManager.ResetToDefault( _key, bounsRatioKey );
			GDEDataManager.ResetToDefault( _key, targetTrashWeightKey );
			GDEDataManager.ResetToDefault( _key, trashEachCreateWeightKey );
			GDEDataManager.ResetToDefault( _key, nextCreateTrashConditionKey );
			GDEDataManager.ResetToDefault( _key, initLeftWeightKey );
			GDEDataManager.ResetToDefault( _key, normalLevelFlagKey );
			GDEDataManager.ResetToDefault( _key, randomLevelFlagKey );
			
			// The fresh dictionary is passed to LoadFromDict, which reads the defaults and then
			// re-runs LoadFromSavedData, so after the resets the fields end up holding the
			// restored values for this key.
			Dictionary<string,object> dict;
			GDEDataManager.Get( _key, out dict );	
			LoadFromDict( _key, dict );
		}

	} // End of GDELevelDataData public class
	
} // End of namespace
