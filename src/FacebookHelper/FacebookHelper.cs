/*
 * Asks the Graph API which permissions the signed-in player has granted. GetPermissions runs the
 * request as a coroutine on OnlineStatic's instance; after a one-second wait it sends the stored
 * token, then either deserializes the JSON into FacebookPermissions for the success callback or
 * reports the error (an invalid token as "invalid_token") to the failure callback.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace FacebookHelper
{
    /// <summary>
    /// Property names match the response's data list and its permission and status fields, so
    /// JsonConvert fills them directly.
    /// </summary>
    public class FacebookPermissions
    {
        public List<FacebookPermission> data { get; set; }
    }

    public class FacebookPermission
    {
        public string permission { get; set; }
        public string status { get; set; }
    }

    public class FacebookHelper
    {
        public static void GetPermissions(Action<object> successCallback, Action<object> failedCallback)
        {
            OnlineStatic.instance.StartCoroutine(_GetPermissions(successCallback, failedCallback));
        }

        private static IEnumerator _GetPermissions(Action<object> successCallback, Action<object> failedCallback)
        {
            yield return new WaitForSeconds(1);

            var permissionsUrl = string.Format("https://graph.facebook.com/v2.2/me/permissions?access_token={0}", OnlineStatic.instance.userDetails.FacebookToken);
            var headers = new Dictionary<string, string>();
            headers.Add("Accept", "application/json");
            // The method-override header asks for a GET.
            headers.Add("X-HTTP-Method-Override", "GET");

            WWW client = new WWW(permissionsUrl, null, headers);

            FacebookPermissions deserialized = null;

            Debug.Log("Requesting");

            // Yields each frame until the WWW download finishes.
            while (!client.isDone)
            {
                yield return client;
            }

            if (client.error != null)
            {
                // An error whose WWW-AUTHENTICATE header mentions invalid_token reaches the failure
                // callback as "invalid_token"; any other error reaches it with the error text.
                if (client.responseHeaders.ContainsKey("WWW-AUTHENTICATE"))
                {
                    if (client.responseHeaders["WWW-AUTHENTICATE"].Contains("invalid_token"))
                    {
                        if (failedCallback != null)
                        {
                            failedCallback("invalid_token");
                        }
                        yield break;
                    }
                }
                if (failedCallback != null)
                {
                    failedCallback(client.error);
                }
            }
            else
            {
                // On success the body is deserialized, and the result object is what the success
                // callback receives.
                deserialized = JsonConvert.DeserializeObject<FacebookPermissions>(client.text);
                if (successCallback != null)
                {
                    successCallback(deserialized);
                }
            }
        }

    }


}// end of the namespace
