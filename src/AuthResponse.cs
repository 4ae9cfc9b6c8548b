/*
 * Token reply holding an access token, a token type, an Int32 expires_in value and a user name.
 */
using System;

public class AuthResponse
{
    public string access_token { get; set; }
    public string token_type { get; set; }
    public Int32 expires_in { get; set; }
    public string userName { get; set; }
}
