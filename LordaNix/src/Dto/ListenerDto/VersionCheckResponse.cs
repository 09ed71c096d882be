/*
 * Answer to a version check, carrying a single Success flag under key "S" after the base entries;
 * reading it back unboxes "S" as a bool, which fails if the key is missing.
 */
using System.Collections;

namespace LordaNix.Dto.ListenerDto
{
    public class VersionCheckResponse : BaseTO
    {
        #region Public properties.

        public bool Success { get; set; }

        #endregion Public properties.

        public VersionCheckResponse() : base(Types.VERSION_CHECK_RESPONSE){}

        public VersionCheckResponse(IDictionary dic)
            : base(dic)
        {
            Success = (bool) dic["S"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["S"] = Success;

            return dic;
        }
    }
}
