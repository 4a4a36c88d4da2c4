using UnityEngine;
using System;

namespace jalvoLia
{
	/// <summary>
	/// Callback slots that the SDK backends fire, with the placement ID as the first argument. The
	/// backends invoke the slots directly, so a slot must be assigned before its event can fire.
	/// </summary>
	public class AdEventListen
	{
		/// <summary>
		/// Load 广告ID
		/// </summary>
		public Action<string> OnLoad;
		/// <summary>
		/// Start 广告ID
		/// </summary>
		public Action<string> OnStart;
		/// <summary>
		/// Show 广告ID
		/// </summary>
		public Action<string> OnShow;
		/// <summary>
		/// Click 广告ID
		/// </summary>
		public Action<string> OnClick;
		/// <summary>
		/// Reward 广告ID，奖励类型，奖励数量
		/// </summary>
		public Action<string, string ,float> OnReward;
		/// <summary>
		/// Close 广告ID
		/// </summary>
		public Action<string> OnClose;
		/// <summary>
		/// Error 广告ID，错误信息
		/// </summary>
		public Action<string, string> OnError;
	}
}
