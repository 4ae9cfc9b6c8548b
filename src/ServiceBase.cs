using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum HttpVerb
{
    POST
}

/// <summary>
/// Sends a request body to the web service and hands the finished WWW to the callback; the reply is
/// awaited in a coroutine on ServiceManager.Instance. Only POST exists, as WWW posts whenever it
/// has a body.
/// </summary>
public class ServiceBase
{
    /// <summary>
    /// BSON body.
    /// </summary>
    protected void JsonRequestAsync(string url, byte[] data, string token, HttpVerb verb, Action<object> callback)
    {
        Send(url, data, token, "application/bson", callback);
    }

    /// <summary>
    /// Form-encoded body.
    /// </summary>
    protected void RequestAsync(string url, byte[] data, string token, HttpVerb verb, Action<object> callback)
    {
        Send(url, data, token, "application/x-www-form-urlencoded", callback);
    }

    private void Send(string url, byte[] data, string token, string contentType, Action<object> callback)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", contentType);
        if (contentType == "application/bson")
        {
            headers.Add("Accept", "application/bson");
        }
        if (!string.IsNullOrEmpty(token))
        {
            headers.Add("Authorization", "Bearer " + token);
        }
        ServiceManager.Instance.StartCoroutine(WaitForResponse(new WWW(url, data, headers), callback));
    }

    private IEnumerator WaitForResponse(WWW client, Action<object> callback)
    {
        while (!client.isDone)
        {
            yield return client;
        }
        if (callback != null)
        {
            callback(client);
        }
    }
}
