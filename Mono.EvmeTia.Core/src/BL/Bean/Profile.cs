/*
 * Plain data holder for a user's profile: identity, contact details, image reference, PIN and
 * hint, and whether the phone is confirmed. It has no behaviour of its own.
 */
using LordaNix;

namespace Mono.EvmeTia.Core.BL.Bean
{
    public class Profile
    {
        #region Properties

        public long UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string PhoneCountryCode { get; set; }
        public string ImageId { get; set; }
        public string Address { get; set; }
        public int Pin { get; set; }
        public string Hint { get; set; }
        public bool PhoneConfirmed { get; set; }

        #endregion
    }
}
