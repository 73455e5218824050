
/*
 * Enums that select the SDK, the load mode and the server mode.
 */
namespace Game
{
	namespace Sockets
	{
		public enum eSdkMode
		{
			GooglePlaySdk = 0,
			OneStoreSdk,
			IOSSdk,
		}

		public enum eLoadMode
		{
			None,
			Abundle,
		}

		public enum eloadRecMode
		{
			None,

			RecStreaming,
			RecPersistent
		}

		/// <summary>
		/// Values are explicit and not in declaration order, with 6–11 placed out of sequence, so
		/// stored numbers must be matched by value, not by position.
		/// </summary>
		public enum eSeverMode
		{
			dev_pc = 0,
			dev_test = 1,
            dev_hf = 11,

			government_check = 2,

			nortevex = 3,
			nortevex_test = 4,
			nortevex_hf = 7,
			nortevex_hf_test = 6,

            nortevex_om = 9,
            nortevex_om_test = 10,

			evvonex = 5,

            nortevex_ios=8,

		}
	}
}
