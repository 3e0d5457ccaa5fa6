/*
 * Signal whose callback receives the transaction list; the history mediator treats null as
 * failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class GetRewardTransactionListSignal : Signal<Action<List<TTRewardTransactionModel>>>
	{
	}
}
