/*
 * Persists integer and float values in PlayerPrefs under keys made by a letter substitution of the
 * caller's name, using two schemes. The low scheme stores the value directly under the substituted
 * key. The split scheme stores it as six parts under that key plus the suffixes Br, Ki, Uc, Drt,
 * Bs and Alt, kept so that Uc+Drt equals Br and Bs+Alt equals Ki, and reads it back as Br+Ki only
 * when those sums hold. The public split writers also mirror the checked result under the plain
 * name, and every reader falls back to that plain key when no parts exist.
 */
using UnityEngine;
using System;

public class EncryptionTelsavan : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake, so with several instances in a scene the last one to wake is
    /// the one callers reach through this field.
    /// </summary>
    public static EncryptionTelsavan _thisEncryption;

    void Awake()
    {
        _thisEncryption = this;
    }

    /// <summary>
    /// Low encryption
    /// </summary>
    public void EncryptThisDataIntLOWENCRYPTION(string nameOfPlayerPrefs, int _newValue)
    {
        // Stores the value as it is under the substituted key only; no parts are made and nothing
        // goes under the plain name, so this pairs with FetchValueLowEncryption rather than
        // FetchTheValue.
        string _oldName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        EncryptTheValueLowEncryption(_oldName, _newValue);
    }

    /// <summary>
    /// Low encryption
    /// </summary>
    public void EncryptTheValueFloatLOWENCRYPTION(string nameOfPlayerPrefs, float _newValue)
    {
        // Same as the int variant, but the raw float goes under the substituted key.
        string _oldName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        EncryptTheValueFloatLowEncryption(_oldName, _newValue);
    }

    /// <summary>
    /// Fetchs the value low encryption.
    /// </summary>
    /// <returns>The value low encryption.</returns>
    /// <param name="_prefabName">Prefab name.</param>
    public int FetchValueLowEncryption(string _prefabName)
    {
        string _oldPrefabName = ReturnEncryptedNameOfVariable(_prefabName);
        int _returnValue = 0;
        // Lookup order is the substituted key, then the plain name, else 0. For a name saved with
        // EncryptThisDataInt the bare substituted key is never written, so this falls through to
        // the mirrored plain key and returns that value without any sum checks.
        if(PlayerPrefs.HasKey(_oldPrefabName) == true)
        {
            _returnValue = PlayerPrefs.GetInt(_oldPrefabName);
        }
        else
        {
            if(PlayerPrefs.HasKey(_prefabName) == true)
            {
                _returnValue = PlayerPrefs.GetInt(_prefabName);
            }
        }
        return _returnValue;
    }

    /// <summary>
    /// Fetchs the value low encryption.
    /// </summary>
    /// <returns>The value low encryption.</returns>
    /// <param name="_prefabName">Prefab name.</param>
    public float FetchValueFloatLowEncryption(string _prefabName)
    {
        string _oldPrefabName = ReturnEncryptedNameOfVariable(_prefabName);
        float _returnValue = 0;
        // Float twin of the lookup above, with the same order and the same 0 default.
        if(PlayerPrefs.HasKey(_oldPrefabName) == true)
        {
            _returnValue = PlayerPrefs.GetFloat(_oldPrefabName);
        }
        else
        {
            if(PlayerPrefs.HasKey(_prefabName) == true)
            {
                _returnValue = PlayerPrefs.GetFloat(_prefabName);
            }
        }
        return _returnValue;
    }


    /// <summary>
    /// Saves the upgrade int.
    /// </summary>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    /// <param name="_newValue">New value.</param>
    public void EncryptThisDataInt(string nameOfPlayerPrefs, int _newValue)
    {
        string _oldName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        // Parts are written first so that FetchTheValue, given the already substituted name with
        // internalCall true, can read them straight back; the plain key then receives that
        // read-back value: the value itself, 1 for the marker, or 0 for a cleared entry.
        EncryptTheValue(_oldName, _newValue);//encrypt
        PlayerPrefs.SetInt(nameOfPlayerPrefs, FetchTheValue(_oldName, true));
    }

    /// <summary>
    /// Saves the upgrade float.
    /// </summary>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    /// <param name="_newValue">New value.</param>
    public void EncryptThisDataFloat(string nameOfPlayerPrefs, float _newValue)
    {
        string _oldName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        // Float counterpart; the mirrored value is Br+Ki, where Ki was computed as value-Br, so it
        // matches _newValue up to float rounding.
        EncryptTheValueFloat(_oldName, _newValue);//encrypt
        PlayerPrefs.SetFloat(nameOfPlayerPrefs, FetchTheValueFloat(_oldName, true));
    }


    /// <summary>
    /// Returns the encrypted name of variable.
    /// </summary>
    /// <returns>The encrypted name of variable.</returns>
    /// <param name="_oldString">Old string.</param>
    private string ReturnEncryptedNameOfVariable(string _oldString)
    {
        // Lower-casing first makes keys case-insensitive, so names that differ only in case share
        // storage, and a null name throws here. Letters are then replaced in alphabetical order;
        // no substitute contains a letter, so a later step never rewrites an earlier step's
        // output, and digits and other characters pass through unchanged.
        string _oldStringToLower = _oldString.ToLower();

        _oldStringToLower = _oldStringToLower.Replace("a", "!$");
        _oldStringToLower = _oldStringToLower.Replace("b", "_5*");
        _oldStringToLower = _oldStringToLower.Replace("c", "!@@");
        _oldStringToLower = _oldStringToLower.Replace("d", "(2+");
        _oldStringToLower = _oldStringToLower.Replace("e", "19£2");
        _oldStringToLower = _oldStringToLower.Replace("f", "!1@2");
        _oldStringToLower = _oldStringToLower.Replace("g", "&2$%");
        _oldStringToLower = _oldStringToLower.Replace("h", "9%73");
        _oldStringToLower = _oldStringToLower.Replace("i", "4&(");
        _oldStringToLower = _oldStringToLower.Replace("j", "@)*");
        _oldStringToLower = _oldStringToLower.Replace("k", "++*$");
        _oldStringToLower = _oldStringToLower.Replace("l", ")05(");
        _oldStringToLower = _oldStringToLower.Replace("m", "&&$");
        _oldStringToLower = _oldStringToLower.Replace("n", "647£$");
        _oldStringToLower = _oldStringToLower.Replace("o", "*3&");
        _oldStringToLower = _oldStringToLower.Replace("p", "*@$");
        _oldStringToLower = _oldStringToLower.Replace("q", "3497");
        _oldStringToLower = _oldStringToLower.Replace("r", "78£$");
        _oldStringToLower = _oldStringToLower.Replace("s", "+_%*@");
        _oldStringToLower = _oldStringToLower.Replace("t", "@9$%");
        _oldStringToLower = _oldStringToLower.Replace("u", "&");
        _oldStringToLower = _oldStringToLower.Replace("v", ")@&5*");
        _oldStringToLower = _oldStringToLower.Replace("w", "@85$!&");
        _oldStringToLower = _oldStringToLower.Replace("x", "8");
        _oldStringToLower = _oldStringToLower.Replace("y", "9&");
        _oldStringToLower = _oldStringToLower.Replace("z", "61");

        return _oldStringToLower;
    }

    /// <summary>
    /// Fetchs the and calculate the value.
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="_prefabName">Prefab name.</param>
    public int FetchTheValue(string _prefabName, bool internalCall)
    {
        string _oldPrefabName = string.Empty;
        // With internalCall true the caller has already substituted the name, and that same string
        // then also serves as the fallback key below, where it finds a low-scheme value if one was
        // stored.
        if(internalCall == false)
        {
            _oldPrefabName = ReturnEncryptedNameOfVariable(_prefabName);
        }
        else
        {
            _oldPrefabName = _prefabName;
        }

        int _returnValue = 0;
        int _checkReset = PlayerPrefs.GetInt(_oldPrefabName+"Br".ToString());
        if(_checkReset==-187)
        {
        }

        // No Br key means no parts were ever written for this name; the value then comes from the
        // plain key, or is 0.
        if(PlayerPrefs.HasKey(_oldPrefabName+"Br") == false)
        {

            if(PlayerPrefs.HasKey(_prefabName) == true)
            {
                _returnValue = PlayerPrefs.GetInt(_prefabName);
            }
        }
        else
        {
            // Br, Ki, Bs and Alt all at -187 is the marker EncryptTheValue writes for the value 1;
            // Uc and Drt are not inspected.
            if(PlayerPrefs.GetInt(_oldPrefabName+"Br") == -187 && PlayerPrefs.GetInt(_oldPrefabName+"Ki") == -187 && PlayerPrefs.GetInt(_oldPrefabName+"Bs") == -187 && PlayerPrefs.GetInt(_oldPrefabName+"Alt") == -187)
            {
                _returnValue = 1;
            }
            else
            {
                int _br = PlayerPrefs.GetInt(_oldPrefabName+"Br");
                int _ki = PlayerPrefs.GetInt(_oldPrefabName+"Ki");
                int _uc = PlayerPrefs.GetInt(_oldPrefabName+"Uc");
                int _drt = PlayerPrefs.GetInt(_oldPrefabName+"Drt");
                int _bs = PlayerPrefs.GetInt(_oldPrefabName+"Bs");
                int _alt = PlayerPrefs.GetInt(_oldPrefabName+"Alt");

                // If any sum check fails, IllegalActivityResetData receives the key and the result
                // stays 0. Example: parts Br 4, Ki 6, Uc 3, Drt 1, Bs 2, Alt 4 pass (3+1=4, 2+4=6)
                // and yield 10; changing Br alone to 5 fails the first check and yields 0.
                if(_uc + _drt != _br)
                {

                    IllegalActivityResetData(_oldPrefabName);
                }
                else if(_bs + _alt != _ki)
                {

                    IllegalActivityResetData(_oldPrefabName);
                }
                else if(_uc + _drt + _bs + _alt != _br + _ki)
                {

                    IllegalActivityResetData(_oldPrefabName);
                }
                else
                {
					// A stored 0 also ends here, because its six parts are all 0 and every sum
					// holds, giving 0+0.
					_returnValue = (int)(_br + _ki);
                }
            }
        }
        return _returnValue;
    }


    /// <summary>
    /// Fetchs the and calculate the value float.
    /// </summary>
    /// <returns>The value float.</returns>
    /// <param name="_prefabName">Prefab name.</param>
    public float FetchTheValueFloat(string _prefabName, bool internalCall)
    {
        string _oldPrefabName = string.Empty;
        if(internalCall == false)
        {
            _oldPrefabName = ReturnEncryptedNameOfVariable(_prefabName);
        }
        else
        {
            _oldPrefabName = _prefabName;
        }
        
        float _returnValue = 0;
        
        // Same layout, marker and checks as FetchTheValue, read through PlayerPrefs float entries;
        // the sums are compared with Mathf.Approximately, so float rounding in the parts passes.
        if(PlayerPrefs.HasKey(_oldPrefabName+"Br") == false)
        {
            
            if(PlayerPrefs.HasKey(_prefabName) == true)
            {
                _returnValue = PlayerPrefs.GetFloat(_prefabName);
            }
        }
        else
        {
            if(PlayerPrefs.GetFloat(_oldPrefabName+"Br") == -187 && PlayerPrefs.GetFloat(_oldPrefabName+"Ki") == -187 && PlayerPrefs.GetFloat(_oldPrefabName+"Bs") == -187 && PlayerPrefs.GetFloat(_oldPrefabName+"Alt") == -187)
            {
                _returnValue = 1;
            }
            else
            {
                float _br = PlayerPrefs.GetFloat(_oldPrefabName+"Br");
                float _ki = PlayerPrefs.GetFloat(_oldPrefabName+"Ki");
                float _uc = PlayerPrefs.GetFloat(_oldPrefabName+"Uc");
                float _drt = PlayerPrefs.GetFloat(_oldPrefabName+"Drt");
                float _bs = PlayerPrefs.GetFloat(_oldPrefabName+"Bs");
                float _alt = PlayerPrefs.GetFloat(_oldPrefabName+"Alt");
                
                if(!Mathf.Approximately(_uc + _drt, _br))
                {
                    
                    IllegalActivityResetDataFloat(_oldPrefabName);
                }
                else if(!Mathf.Approximately(_bs + _alt, _ki))
                {
                    
                    IllegalActivityResetDataFloat(_oldPrefabName);
                }
                else if(!Mathf.Approximately(_uc + _drt + _bs + _alt, _br + _ki))
                {
                    
                    IllegalActivityResetDataFloat(_oldPrefabName);
                }
                else
                {
                    _returnValue = (_br + _ki);
                }
            }
        }
        return _returnValue;
    }


    /// <summary>
    /// Checks the value before updating.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    private void CheckTheValueBeforeUpdating(string _prefabName)
    {
        // Runs before new parts are written: it applies the fetch's sum checks to the parts
        // currently stored and reports a mismatch to IllegalActivityResetData. It returns nothing,
        // so the write that follows goes ahead either way.
        if(PlayerPrefs.HasKey(_prefabName+"Br") == true)
        {
            // The value-1 marker must be let through early, because -187 + -187 is not -187 and it
            // would otherwise fail the first check.
            if(PlayerPrefs.GetInt(_prefabName+"Br") == -187 && PlayerPrefs.GetInt(_prefabName+"Ki") == -187 && PlayerPrefs.GetInt(_prefabName+"Bs") == -187 && PlayerPrefs.GetInt(_prefabName+"Alt") == -187)
            {
                return;
            }

            int _br = PlayerPrefs.GetInt(_prefabName+"Br");
            int _ki = PlayerPrefs.GetInt(_prefabName+"Ki");
            int _uc = PlayerPrefs.GetInt(_prefabName+"Uc");
            int _drt = PlayerPrefs.GetInt(_prefabName+"Drt");
            int _bs = PlayerPrefs.GetInt(_prefabName+"Bs");
            int _alt = PlayerPrefs.GetInt(_prefabName+"Alt");

			if(_uc + _drt != _br)
			{
                
                IllegalActivityResetData(_prefabName);
            }
            else if(_bs + _alt != _ki)
            {
                
                IllegalActivityResetData(_prefabName);
            }
            else if(_uc + _drt + _bs + _alt != _br + _ki)
            {
                
                IllegalActivityResetData(_prefabName);
            }
        }
    }


    /// <summary>
    /// Checks the value before updating float.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    private void CheckTheValueBeforeUpdatingFloat(string _prefabName)
    {
        // Float version of the pre-write check, with the same early exit for the marker.
        if(PlayerPrefs.HasKey(_prefabName+"Br") == true)
        {
            if(PlayerPrefs.GetFloat(_prefabName+"Br") == -187 && PlayerPrefs.GetFloat(_prefabName+"Ki") == -187 && PlayerPrefs.GetFloat(_prefabName+"Bs") == -187 && PlayerPrefs.GetFloat(_prefabName+"Alt") == -187)
            {
                return;
            }
            
            float _br = PlayerPrefs.GetFloat(_prefabName+"Br");
            float _ki = PlayerPrefs.GetFloat(_prefabName+"Ki");
            float _uc = PlayerPrefs.GetFloat(_prefabName+"Uc");
            float _drt = PlayerPrefs.GetFloat(_prefabName+"Drt");
            float _bs = PlayerPrefs.GetFloat(_prefabName+"Bs");
            float _alt = PlayerPrefs.GetFloat(_prefabName+"Alt");

            if(!Mathf.Approximately(_uc + _drt, _br))
            {
                
                IllegalActivityResetDataFloat(_prefabName);
            }
            else if(!Mathf.Approximately(_bs + _alt, _ki))
            {
                
                IllegalActivityResetDataFloat(_prefabName);
            }
            else if(!Mathf.Approximately(_uc + _drt + _bs + _alt, _br + _ki))
            {
                
                IllegalActivityResetDataFloat(_prefabName);
            }
        }
    }

    /// <summary>
    /// Illegals the activity reset data.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    private void IllegalActivityResetData(string _prefabName)
    {

    }

    /// <summary>
    /// Illegals the activity reset data float.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    private void IllegalActivityResetDataFloat(string _prefabName)
    {

    }

    /// <summary>
    /// Encrypts the value float.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueFloat(string _prefabName, float _value)
    {
        // Old parts are checked, then replaced: 0 clears all six parts, 1 writes the -187 marker,
        // and any other value is split at random.
        CheckTheValueBeforeUpdatingFloat(_prefabName);
        
        float _br = 0;
        float _uc = 0;
        float _bs = 0;
        
        bool _isResetData = false;
        bool _illegalAction = false;
        
        if(_value == 0)
        {
            _isResetData = true;
        }
        
        if(_isResetData == true)
        {
            PlayerPrefs.SetFloat(_prefabName+"Br", 0);
            PlayerPrefs.SetFloat(_prefabName+"Ki", 0);
            PlayerPrefs.SetFloat(_prefabName+"Uc", 0);
            PlayerPrefs.SetFloat(_prefabName+"Drt", 0);
            PlayerPrefs.SetFloat(_prefabName+"Bs", 0);
            PlayerPrefs.SetFloat(_prefabName+"Alt", 0);
        }
        else if(_isResetData == false && _illegalAction == false)
        {
            if(_value == 1)
            {
                PlayerPrefs.SetFloat(_prefabName+"Br", -187);
                PlayerPrefs.SetFloat(_prefabName+"Ki", -187);
                PlayerPrefs.SetFloat(_prefabName+"Uc", -187);
                PlayerPrefs.SetFloat(_prefabName+"Drt", -187);
                PlayerPrefs.SetFloat(_prefabName+"Bs", -187);
                PlayerPrefs.SetFloat(_prefabName+"Alt", -187);
            }
            else
            {
                // Unity's float Random.Range includes both ends, and subtracting the remainder mod
                // 0.01 truncates each draw to about two decimals. Example with value 10.5: Br
                // draws 4.237 and becomes 4.23, so Ki is 6.27; Uc draws 1.509 and becomes 1.50, so
                // Drt is 2.73; Bs draws 3.004 and becomes 3.00, so Alt is 3.27.
                _br = UnityEngine.Random.Range(1, _value);
                _br = _br - (_br % 0.01f);
                PlayerPrefs.SetFloat(_prefabName+"Br", _br);
                PlayerPrefs.SetFloat(_prefabName+"Ki", _value - _br);
                
                _uc = UnityEngine.Random.Range(0, _br);
                _uc = _uc - (_uc % 0.01f);
                PlayerPrefs.SetFloat(_prefabName+"Uc", _uc);
                PlayerPrefs.SetFloat(_prefabName+"Drt", (_br - _uc));
                
                _bs = UnityEngine.Random.Range(0, _value - _br);
                _bs = _bs - (_bs % 0.01f);
                PlayerPrefs.SetFloat(_prefabName+"Bs", _bs);
                PlayerPrefs.SetFloat(_prefabName+"Alt", (_value - _br - _bs));
            }
        }
        // Flushes the changed prefs to disk now instead of at application exit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Encrypts the value low encryption.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueLowEncryption(string _prefabName, int _value)
    {
        // Raw value under the given key, with no parts and no checks.
        PlayerPrefs.SetInt(_prefabName, _value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Encrypts the value float low encryption.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueFloatLowEncryption(string _prefabName, float _value)
    {
        PlayerPrefs.SetFloat(_prefabName, _value);
        PlayerPrefs.Save();
    }
    
    
    /// <summary>
    /// Encrypts the value.
    /// </summary>
    /// <param name="_prefabName">Prefab name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValue(string _prefabName, int _value)
	{
		// Old parts are validated, then overwritten with a fresh split of the new value.
		CheckTheValueBeforeUpdating(_prefabName);

		int _br = 0;
		int _uc = 0;
		int _bs = 0;

		bool _isResetData = false;
		bool _illegalAction = false;
		
        // Zero takes the clearing path: all six parts become 0, which FetchTheValue reads back as
        // 0.
        if(_value == 0)
        {
            _isResetData = true;
        }

		if(_isResetData == true)
		{
			PlayerPrefs.SetInt(_prefabName+"Br", 0);
			PlayerPrefs.SetInt(_prefabName+"Ki", 0);
			PlayerPrefs.SetInt(_prefabName+"Uc", 0);
			PlayerPrefs.SetInt(_prefabName+"Drt", 0);
			PlayerPrefs.SetInt(_prefabName+"Bs", 0);
			PlayerPrefs.SetInt(_prefabName+"Alt", 0);
		}
		else if(_isResetData == false && _illegalAction == false)
		{
            
			// One is not split; all six keys get -187, which the readers recognise and turn back
			// into 1.
			if(_value == 1)
			{
                _value = -187;
				PlayerPrefs.SetInt(_prefabName+"Br", -187);
				PlayerPrefs.SetInt(_prefabName+"Ki", -187);
				PlayerPrefs.SetInt(_prefabName+"Uc", -187);
				PlayerPrefs.SetInt(_prefabName+"Drt", -187);
				PlayerPrefs.SetInt(_prefabName+"Bs", -187);
				PlayerPrefs.SetInt(_prefabName+"Alt", -187);
			}
			else
			{
				// Unity's int Random.Range excludes its max, so Br falls in 1..value-1, Uc in
				// 0..Br-1 and Bs in 0..Ki-1, while Drt and Alt take the remainders, so both sums
				// hold by construction. Example with value 10: Br 4 gives Ki 6, Uc 3 gives Drt 1,
				// and Bs 2 gives Alt 4.
				_br = UnityEngine.Random.Range(1, _value);
				PlayerPrefs.SetInt(_prefabName+"Br", _br);
				PlayerPrefs.SetInt(_prefabName+"Ki", _value - _br);
				
				_uc = UnityEngine.Random.Range(0, _br);
				PlayerPrefs.SetInt(_prefabName+"Uc", _uc);
				PlayerPrefs.SetInt(_prefabName+"Drt", (_br - _uc));
				
				_bs = UnityEngine.Random.Range(0, _value - _br);
				PlayerPrefs.SetInt(_prefabName+"Bs", _bs);
				PlayerPrefs.SetInt(_prefabName+"Alt", (_value - _br - _bs));
			}
            
		}
		// Written to disk at once, so a crash right after the call keeps the new parts.
		PlayerPrefs.Save();
	}
}
