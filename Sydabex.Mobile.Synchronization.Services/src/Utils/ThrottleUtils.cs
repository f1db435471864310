/*
 * Computes a throttle delay as sessionCount × throttlingConstant × module weight (Asset 0.7,
 * Measurement 1, others 0.1), truncated toward zero; for example, 5 × 200 × 0.7 gives 700.
 */
using Sydabex.Mobile.Synchronization.Services.Enums;

namespace Sydabex.Mobile.Synchronization.Services.Utils
{
	public static class ThrottleUtils
	{
		public static int GetThrottlingDelay(int sessionCount, int throttlingConstant, double moduleWeight)
		{
			return (int)(sessionCount * throttlingConstant * moduleWeight);
		}

		public static double GetSyncModuleWeight(ModuleName moduleName)
		{
			switch (moduleName)
			{
				case ModuleName.Asset:
					return 0.7;
				case ModuleName.Measurement:
					return 1;
				default:
					return 0.1;
			}
		}
	}
}
