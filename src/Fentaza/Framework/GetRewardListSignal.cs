/*
 * Signal taking a reward category and a callback that receives its item list, which is null on
 * failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class GetRewardListSignal : Signal<TTRewardCategory,Action<List<TTRewardItemModel>>>
	{
	}
}
