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
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        EncryptTheValueLowEncryption(_encryptedName, _newValue);
    }

    /// <summary>
    /// Low encryption
    /// </summary>
    public void EncryptTheValueFloatLOWENCRYPTION(string nameOfPlayerPrefs, float _newValue)
    {
        // Same as the int variant, but the raw float goes under the substituted key.
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        EncryptTheValueFloatLowEncryption(_encryptedName, _newValue);
    }

    /// <summary>
    /// Fetchs the value low encryption.
    /// </summary>
    /// <returns>The value low encryption.</returns>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    public int FetchValueLowEncryption(string nameOfPlayerPrefs)
    {
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        int _returnValue = 0;
        // Lookup order is the substituted key, then the plain name, else 0. For a name saved with
        // EncryptThisDataInt the bare substituted key is never written, so this falls through to
        // the mirrored plain key and returns that value without any sum checks.
        if(PlayerPrefs.HasKey(_encryptedName) == true)
        {
            _returnValue = PlayerPrefs.GetInt(_encryptedName);
        }
        else
        {
            if(PlayerPrefs.HasKey(nameOfPlayerPrefs) == true)
            {
                _returnValue = PlayerPrefs.GetInt(nameOfPlayerPrefs);
            }
        }
        return _returnValue;
    }

    /// <summary>
    /// Fetchs the value low encryption.
    /// </summary>
    /// <returns>The value low encryption.</returns>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    public float FetchValueFloatLowEncryption(string nameOfPlayerPrefs)
    {
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        float _returnValue = 0;
        // Float twin of the lookup above, with the same order and the same 0 default.
        if(PlayerPrefs.HasKey(_encryptedName) == true)
        {
            _returnValue = PlayerPrefs.GetFloat(_encryptedName);
        }
        else
        {
            if(PlayerPrefs.HasKey(nameOfPlayerPrefs) == true)
            {
                _returnValue = PlayerPrefs.GetFloat(nameOfPlayerPrefs);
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
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        // Parts are written first so that FetchTheValue, given the already substituted name with
        // internalCall true, can read them straight back; the plain key then receives that
        // read-back value: the value itself, 1 for the marker, or 0 for a cleared entry.
        EncryptTheValue(_encryptedName, _newValue);//encrypt
        PlayerPrefs.SetInt(nameOfPlayerPrefs, FetchTheValue(_encryptedName, true));
    }

    /// <summary>
    /// Saves the upgrade float.
    /// </summary>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    /// <param name="_newValue">New value.</param>
    public void EncryptThisDataFloat(string nameOfPlayerPrefs, float _newValue)
    {
        string _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        // Float counterpart; the mirrored value is Br+Ki, where Ki was computed as value-Br, so it
        // matches _newValue up to float rounding.
        EncryptTheValueFloat(_encryptedName, _newValue);//encrypt
        PlayerPrefs.SetFloat(nameOfPlayerPrefs, FetchTheValueFloat(_encryptedName, true));
    }


    /// <summary>
    /// Returns the encrypted name of variable.
    /// </summary>
    /// <returns>The encrypted name of variable.</returns>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    private string ReturnEncryptedNameOfVariable(string nameOfPlayerPrefs)
    {
        // Lower-casing first makes keys case-insensitive, so names that differ only in case share
        // storage, and a null name throws here. Letters are then replaced in alphabetical order;
        // no substitute contains a letter, so a later step never rewrites an earlier step's
        // output, and digits and other characters pass through unchanged.
        string _oldStringToLower = nameOfPlayerPrefs.ToLower();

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
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    public int FetchTheValue(string nameOfPlayerPrefs, bool internalCall)
    {
        string _encryptedName = string.Empty;
        // With internalCall true the caller has already substituted the name, and that same string
        // then also serves as the fallback key below, where it finds a low-scheme value if one was
        // stored.
        if(internalCall == false)
        {
            _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        }
        else
        {
            _encryptedName = nameOfPlayerPrefs;
        }

        int _returnValue = 0;
        int _checkReset = PlayerPrefs.GetInt(_encryptedName+"Br".ToString());
        if(_checkReset==-187)
        {
        }

        // No Br key means no parts were ever written for this name; the value then comes from the
        // plain key, or is 0.
        if(PlayerPrefs.HasKey(_encryptedName+"Br") == false)
        {

            if(PlayerPrefs.HasKey(nameOfPlayerPrefs) == true)
            {
                _returnValue = PlayerPrefs.GetInt(nameOfPlayerPrefs);
            }
        }
        else
        {
            // Br, Ki, Bs and Alt all at -187 is the marker EncryptTheValue writes for the value 1;
            // Uc and Drt are not inspected.
            if(PlayerPrefs.GetInt(_encryptedName+"Br") == -187 && PlayerPrefs.GetInt(_encryptedName+"Ki") == -187 && PlayerPrefs.GetInt(_encryptedName+"Bs") == -187 && PlayerPrefs.GetInt(_encryptedName+"Alt") == -187)
            {
                _returnValue = 1;
            }
            else
            {
                int _br = PlayerPrefs.GetInt(_encryptedName+"Br");
                int _ki = PlayerPrefs.GetInt(_encryptedName+"Ki");
                int _uc = PlayerPrefs.GetInt(_encryptedName+"Uc");
                int _drt = PlayerPrefs.GetInt(_encryptedName+"Drt");
                int _bs = PlayerPrefs.GetInt(_encryptedName+"Bs");
                int _alt = PlayerPrefs.GetInt(_encryptedName+"Alt");

                // If any sum check fails, IllegalActivityResetData receives the key and the result
                // stays 0. Example: parts Br 4, Ki 6, Uc 3, Drt 1, Bs 2, Alt 4 pass (3+1=4, 2+4=6)
                // and yield 10; changing Br alone to 5 fails the first check and yields 0.
                if(_uc + _drt != _br)
                {

                    IllegalActivityResetData(_encryptedName);
                }
                else if(_bs + _alt != _ki)
                {

                    IllegalActivityResetData(_encryptedName);
                }
                else if(_uc + _drt + _bs + _alt != _br + _ki)
                {

                    IllegalActivityResetData(_encryptedName);
                }
                else
                {
					// A stored 0 also ends here, because its six parts are all 0 and every sum
					// holds, giving 0+0.
					_returnValue = _br + _ki;
                }
            }
        }
        return _returnValue;
    }


    /// <summary>
    /// Fetchs the and calculate the value float.
    /// </summary>
    /// <returns>The value float.</returns>
    /// <param name="nameOfPlayerPrefs">Name of player prefs.</param>
    public float FetchTheValueFloat(string nameOfPlayerPrefs, bool internalCall)
    {
        string _encryptedName = string.Empty;
        if(internalCall == false)
        {
            _encryptedName = ReturnEncryptedNameOfVariable(nameOfPlayerPrefs);
        }
        else
        {
            _encryptedName = nameOfPlayerPrefs;
        }
        
        float _returnValue = 0;
        
        // Same layout, marker and checks as FetchTheValue, read through PlayerPrefs float entries;
        // the sums are compared with Mathf.Approximately, so float rounding in the parts passes.
        if(PlayerPrefs.HasKey(_encryptedName+"Br") == false)
        {
            
            if(PlayerPrefs.HasKey(nameOfPlayerPrefs) == true)
            {
                _returnValue = PlayerPrefs.GetFloat(nameOfPlayerPrefs);
            }
        }
        else
        {
            if(PlayerPrefs.GetFloat(_encryptedName+"Br") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Ki") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Bs") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Alt") == -187)
            {
                _returnValue = 1;
            }
            else
            {
                float _br = PlayerPrefs.GetFloat(_encryptedName+"Br");
                float _ki = PlayerPrefs.GetFloat(_encryptedName+"Ki");
                float _uc = PlayerPrefs.GetFloat(_encryptedName+"Uc");
                float _drt = PlayerPrefs.GetFloat(_encryptedName+"Drt");
                float _bs = PlayerPrefs.GetFloat(_encryptedName+"Bs");
                float _alt = PlayerPrefs.GetFloat(_encryptedName+"Alt");
                
                if(!Mathf.Approximately(_uc + _drt, _br))
                {
                    
                    IllegalActivityResetDataFloat(_encryptedName);
                }
                else if(!Mathf.Approximately(_bs + _alt, _ki))
                {
                    
                    IllegalActivityResetDataFloat(_encryptedName);
                }
                else if(!Mathf.Approximately(_uc + _drt + _bs + _alt, _br + _ki))
                {
                    
                    IllegalActivityResetDataFloat(_encryptedName);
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
    /// <param name="_encryptedName">Encrypted name.</param>
    private void CheckTheValueBeforeUpdating(string _encryptedName)
    {
        // Runs before new parts are written: it applies the fetch's sum checks to the parts
        // currently stored and reports a mismatch to IllegalActivityResetData. It returns nothing,
        // so the write that follows goes ahead either way.
        if(PlayerPrefs.HasKey(_encryptedName+"Br") == true)
        {
            // The value-1 marker must be let through early, because -187 + -187 is not -187 and it
            // would otherwise fail the first check.
            if(PlayerPrefs.GetInt(_encryptedName+"Br") == -187 && PlayerPrefs.GetInt(_encryptedName+"Ki") == -187 && PlayerPrefs.GetInt(_encryptedName+"Bs") == -187 && PlayerPrefs.GetInt(_encryptedName+"Alt") == -187)
            {
                return;
            }

            int _br = PlayerPrefs.GetInt(_encryptedName+"Br");
            int _ki = PlayerPrefs.GetInt(_encryptedName+"Ki");
            int _uc = PlayerPrefs.GetInt(_encryptedName+"Uc");
            int _drt = PlayerPrefs.GetInt(_encryptedName+"Drt");
            int _bs = PlayerPrefs.GetInt(_encryptedName+"Bs");
            int _alt = PlayerPrefs.GetInt(_encryptedName+"Alt");

			if(_uc + _drt != _br)
			{
                
                IllegalActivityResetData(_encryptedName);
            }
            else if(_bs + _alt != _ki)
            {
                
                IllegalActivityResetData(_encryptedName);
            }
            else if(_uc + _drt + _bs + _alt != _br + _ki)
            {
                
                IllegalActivityResetData(_encryptedName);
            }
        }
    }


    /// <summary>
    /// Checks the value before updating float.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    private void CheckTheValueBeforeUpdatingFloat(string _encryptedName)
    {
        // Float version of the pre-write check, with the same early exit for the marker.
        if(PlayerPrefs.HasKey(_encryptedName+"Br") == true)
        {
            if(PlayerPrefs.GetFloat(_encryptedName+"Br") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Ki") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Bs") == -187 && PlayerPrefs.GetFloat(_encryptedName+"Alt") == -187)
            {
                return;
            }
            
            float _br = PlayerPrefs.GetFloat(_encryptedName+"Br");
            float _ki = PlayerPrefs.GetFloat(_encryptedName+"Ki");
            float _uc = PlayerPrefs.GetFloat(_encryptedName+"Uc");
            float _drt = PlayerPrefs.GetFloat(_encryptedName+"Drt");
            float _bs = PlayerPrefs.GetFloat(_encryptedName+"Bs");
            float _alt = PlayerPrefs.GetFloat(_encryptedName+"Alt");

            if(!Mathf.Approximately(_uc + _drt, _br))
            {
                
                IllegalActivityResetDataFloat(_encryptedName);
            }
            else if(!Mathf.Approximately(_bs + _alt, _ki))
            {
                
                IllegalActivityResetDataFloat(_encryptedName);
            }
            else if(!Mathf.Approximately(_uc + _drt + _bs + _alt, _br + _ki))
            {
                
                IllegalActivityResetDataFloat(_encryptedName);
            }
        }
    }

    /// <summary>
    /// Illegals the activity reset data.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    private void IllegalActivityResetData(string _encryptedName)
    {

    }

    /// <summary>
    /// Illegals the activity reset data float.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    private void IllegalActivityResetDataFloat(string _encryptedName)
    {

    }

    /// <summary>
    /// Encrypts the value float.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueFloat(string _encryptedName, float _value)
    {
        // Old parts are checked, then replaced: 0 clears all six parts, 1 writes the -187 marker,
        // and any other value is split at random.
        CheckTheValueBeforeUpdatingFloat(_encryptedName);
        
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
            PlayerPrefs.SetFloat(_encryptedName+"Br", 0);
            PlayerPrefs.SetFloat(_encryptedName+"Ki", 0);
            PlayerPrefs.SetFloat(_encryptedName+"Uc", 0);
            PlayerPrefs.SetFloat(_encryptedName+"Drt", 0);
            PlayerPrefs.SetFloat(_encryptedName+"Bs", 0);
            PlayerPrefs.SetFloat(_encryptedName+"Alt", 0);
        }
        else if(_isResetData == false && _illegalAction == false)
        {
            if(_value == 1)
            {
                PlayerPrefs.SetFloat(_encryptedName+"Br", -187);
                PlayerPrefs.SetFloat(_encryptedName+"Ki", -187);
                PlayerPrefs.SetFloat(_encryptedName+"Uc", -187);
                PlayerPrefs.SetFloat(_encryptedName+"Drt", -187);
                PlayerPrefs.SetFloat(_encryptedName+"Bs", -187);
                PlayerPrefs.SetFloat(_encryptedName+"Alt", -187);
            }
            else
            {
                // Unity's float Random.Range includes both ends, and subtracting the remainder mod
                // 0.01 truncates each draw to about two decimals. Example with value 10.5: Br
                // draws 4.237 and becomes 4.23, so Ki is 6.27; Uc draws 1.509 and becomes 1.50, so
                // Drt is 2.73; Bs draws 3.004 and becomes 3.00, so Alt is 3.27.
                _br = UnityEngine.Random.Range(1, _value);
                _br = _br - (_br % 0.01f);
                PlayerPrefs.SetFloat(_encryptedName+"Br", _br);
                PlayerPrefs.SetFloat(_encryptedName+"Ki", _value - _br);
                
                _uc = UnityEngine.Random.Range(0, _br);
                _uc = _uc - (_uc % 0.01f);
                PlayerPrefs.SetFloat(_encryptedName+"Uc", _uc);
                PlayerPrefs.SetFloat(_encryptedName+"Drt", (_br - _uc));
                
                _bs = UnityEngine.Random.Range(0, _value - _br);
                _bs = _bs - (_bs % 0.01f);
                PlayerPrefs.SetFloat(_encryptedName+"Bs", _bs);
                PlayerPrefs.SetFloat(_encryptedName+"Alt", (_value - _br - _bs));
            }
        }
        // Flushes the changed prefs to disk now instead of at application exit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Encrypts the value low encryption.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueLowEncryption(string _encryptedName, int _value)
    {
        // Raw value under the given key, with no parts and no checks.
        PlayerPrefs.SetInt(_encryptedName, _value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Encrypts the value float low encryption.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValueFloatLowEncryption(string _encryptedName, float _value)
    {
        PlayerPrefs.SetFloat(_encryptedName, _value);
        PlayerPrefs.Save();
    }
    
    
    /// <summary>
    /// Encrypts the value.
    /// </summary>
    /// <param name="_encryptedName">Encrypted name.</param>
    /// <param name="_value">Value.</param>
    private void EncryptTheValue(string _encryptedName, int _value)
	{
		// Old parts are validated, then overwritten with a fresh split of the new value.
		CheckTheValueBeforeUpdating(_encryptedName);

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
			PlayerPrefs.SetInt(_encryptedName+"Br", 0);
			PlayerPrefs.SetInt(_encryptedName+"Ki", 0);
			PlayerPrefs.SetInt(_encryptedName+"Uc", 0);
			PlayerPrefs.SetInt(_encryptedName+"Drt", 0);
			PlayerPrefs.SetInt(_encryptedName+"Bs", 0);
			PlayerPrefs.SetInt(_encryptedName+"Alt", 0);
		}
		else if(_isResetData == false && _illegalAction == false)
		{
            
			// One is not split; all six keys get -187, which the readers recognise and turn back
			// into 1.
			if(_value == 1)
			{
                _value = -187;
				PlayerPrefs.SetInt(_encryptedName+"Br", -187);
				PlayerPrefs.SetInt(_encryptedName+"Ki", -187);
				PlayerPrefs.SetInt(_encryptedName+"Uc", -187);
				PlayerPrefs.SetInt(_encryptedName+"Drt", -187);
				PlayerPrefs.SetInt(_encryptedName+"Bs", -187);
				PlayerPrefs.SetInt(_encryptedName+"Alt", -187);
			}
			else
			{
				// Unity's int Random.Range excludes its max, so Br falls in 1..value-1, Uc in
				// 0..Br-1 and Bs in 0..Ki-1, while Drt and Alt take the remainders, so both sums
				// hold by construction. Example with value 10: Br 4 gives Ki 6, Uc 3 gives Drt 1,
				// and Bs 2 gives Alt 4.
				_br = UnityEngine.Random.Range(1, _value);
				PlayerPrefs.SetInt(_encryptedName+"Br", _br);
				PlayerPrefs.SetInt(_encryptedName+"Ki", _value - _br);
				
				_uc = UnityEngine.Random.Range(0, _br);
				PlayerPrefs.SetInt(_encryptedName+"Uc", _uc);
				PlayerPrefs.SetInt(_encryptedName+"Drt", (_br - _uc));
				
				_bs = UnityEngine.Random.Range(0, _value - _br);
				PlayerPrefs.SetInt(_encryptedName+"Bs", _bs);
				PlayerPrefs.SetInt(_encryptedName+"Alt", (_value - _br - _bs));
			}
            
		}
		// Written to disk at once, so a crash right after the call keeps the new parts.
		PlayerPrefs.Save();
	}
}
