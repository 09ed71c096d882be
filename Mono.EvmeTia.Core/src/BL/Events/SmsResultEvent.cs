namespace Mono.EvmeTia.Core.BL.Events
{
    public class SmsResultEvent : CryEvent<SmsResultEventArgs>
    {
    }

    /// <summary>
    /// Outcome of a phone confirmation step by SMS.
    /// </summary>
    public class SmsResultEventArgs : ICryEventArgs
    {
        #region Properties.

        /// <summary>
        /// Результат
        /// </summary>
        public enum Result
        {
            /// <summary>
            /// Произошла ошибка
            /// </summary>
            Error = 0,
            /// <summary>
            /// Код успешно отправлен
            /// </summary>
            SmsSent = 1,
            /// <summary>
            /// Код неправильный
            /// </summary>
            CodeInvalid = 2,
            /// <summary>
            /// Телефон подтвержден
            /// </summary>
            PhoneConfirmed = 3
        }

        /// <summary>
        /// Error is value 0, so a new instance reports Error until it is set.
        /// </summary>
        public Result ResultStatus { get; set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return $"ResultStatus: {ResultStatus}";
        }


        #endregion
    }
}
