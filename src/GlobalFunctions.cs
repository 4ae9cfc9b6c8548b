/*
 * Static helpers shared by the game: a platform setting that selects the control scheme, a
 * classifier that turns a finished WWW reply into a status value, and a shortener that cuts text
 * to a maximum length with optional word finishing and a trailing ellipsis. Neither method keeps
 * state, so both can be called from anywhere.
 */
using System;
using UnityEngine;

public class GlobalFunctions
{

    //Find whether were using android or desktop mode
    //This is used to activate the correct control method (iOS,Android = Swipes, Desktop = A/D Keys)
    public static ENUMS.Platform CurrentPlatform = ENUMS.Platform.Android;




    /// <summary>
    /// Checks run in a fixed order and the first match wins: host errors, then a Bad Request
    /// header, then body phrases. An error with any other text falls through to the later checks,
    /// and a reply that matches nothing returns NO_STATUS.
    /// </summary>
    public static ENUMS.WWWStatus CheckHttpRequestStatus(WWW response)
    {
        if (response.error != null)
        {
            if (response.error.Contains("Could not resolve host"))
            {
                return ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST;
            }
            if (response.error.Contains("couldn't connect to host"))
            {
                return ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST;
            }            
        }

        //Check if a headers status exists
        if (response.responseHeaders.ContainsKey("STATUS") && response.responseHeaders["STATUS"].Contains("Bad Request") == true)
        {
            if (response.text.Contains("The user name or password is incorrect") == true)
            {
                return ENUMS.WWWStatus.ERROR_BAD_REQUEST_USERNAME_PASS_INCORRECT;
            }
            return ENUMS.WWWStatus.ERROR_BAD_REQUEST;
        }

        if (response.text.Contains("registered") == true)
        {
            return ENUMS.WWWStatus.REGISTERED;
        }

       
        if(response.text.Contains("is already taken") == true)
        {
            return ENUMS.WWWStatus.ERROR_IS_ALREADY_TAKEN;
        }
        
        return ENUMS.WWWStatus.NO_STATUS;
    }

    //UTILITY -------------------------------------------------------------------

    public static string TruncateString(string valueToTruncate, int maxLength, ENUMS.TruncateOptions options)
    {
        //Only truncate if we need to
        if (valueToTruncate == null)
        {
            return String.Empty;
        }
        if (valueToTruncate.Length <= maxLength)
        {
            return valueToTruncate;
        }

        //Read what options we need
        bool includeEllipsis = (options & ENUMS.TruncateOptions.IncludeEllipsis) == ENUMS.TruncateOptions.IncludeEllipsis;
        bool finishWord = (options & ENUMS.TruncateOptions.FinishWord) == ENUMS.TruncateOptions.FinishWord;
        bool allowLastWordToGoOverMaxLength = (options & ENUMS.TruncateOptions.AllowLastWordToGoOverMaxLength) == ENUMS.TruncateOptions.AllowLastWordToGoOverMaxLength;

        //Setup the string
        string result = valueToTruncate;

        //Error cases
        if (includeEllipsis)
        {
            // Three places are reserved for the three dots appended later. Example:
            // 'hello world foo' with maxLength 8 and IncludeEllipsis moves the cut to 5,
            // giving 'hello...'.
            maxLength -= 3; //Subtract the 3 characters that the elipsis will take
        }

        //This is were we will trim the string
        int lastWordPosition = result.LastIndexOf(" ", maxLength, StringComparison.Ordinal);

        //If we don't want to finish off words, trim the result now
        if (!finishWord)
        {
            result = result.Remove(maxLength);
        }
        //Alright, we want to finish off the last word, so were going to over-trim
        else if (allowLastWordToGoOverMaxLength)
        {
            // Keeps the word that straddles the limit. With the same text and FinishWord plus
            // AllowLastWordToGoOverMaxLength, the next space from 8 is at 11, giving 'hello
            // world'; with no later space nothing is cut.
            int overTrimmedPosition = result.IndexOf(" ", maxLength, StringComparison.Ordinal);
            if (overTrimmedPosition != -1)
            {
                result = result.Remove(overTrimmedPosition);
            }
        }
        //Okay, we don't want to go over the max, so were going to trim this result to the real max size (which will chop off the last word)
        else if (lastWordPosition > -1)
        {
            // LastIndexOf searched back from maxLength, so the partial word is dropped. The same
            // text with FinishWord alone cuts at the space at 5, giving 'hello'.
            result = result.Remove(lastWordPosition);
        }

        //If we need an elipsis, add it
        if (includeEllipsis && result.Length < valueToTruncate.Length)
        {
            // Dots are added only if something was removed, so text kept whole by the word rules
            // gets none.
            result += "...";
        }

        return result;
    }

}
