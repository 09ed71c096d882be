/*
 * Reply to a container update, holding one Success flag under key "v" next to the base entries.
 * The dictionary constructor unboxes "v" as a bool and throws if the key is missing or holds
 * another type.
 */
using System.Collections;

namespace LordaNix.Dto.ListenerDto
{
    public class UpdateContainerResponse : BaseTO
    {
        #region Public properties.

        public bool Success { get; set; }

        #endregion Public properties.

        public UpdateContainerResponse(IDictionary dic)
            : base(dic)
        {
            Success = (bool) dic["v"];
        }

        public UpdateContainerResponse()
            : base(Types.UPDATE_CONTAINER_RESPONSE)
        {
        }

        public override IDictionary ToDictionary()
        {
            IDictionary dic = base.ToDictionary();
            dic["v"] = Success;

            return dic;
        }
    }
}
