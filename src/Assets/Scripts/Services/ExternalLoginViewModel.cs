/*
 * Holds external login choices as name, URL and state entries, and ExternalLogins wraps a list of
 * them under a property that shares the class's name.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Services
{
    public class ExternalLoginViewModel
    {
        public string Name { get; set; }

        public string Url { get; set; }

        public string State { get; set; }
    }

    public class ExternalLogins
    {
        public List<ExternalLoginViewModel> ExternalLoginViewModel { get; set; }
    }
}
