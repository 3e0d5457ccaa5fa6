using UnityEngine;
using strange.extensions.context.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// The reward test scene's context: the SDK's context with the mock reward commands, which
    /// read the "reward dummy" text assets instead of calling the server, and the test view's
    /// mediator.
    /// </summary>
    public class TTRewardTestContext : FentazaContext
    {
        public TTRewardTestContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void MapRewardCommands()
        {
            commandBinder.Bind<GetRewardListSignal>().To<RequestRewardListCommandMock>();
            commandBinder.Bind<GetRewardTransactionListSignal>().To<RequestRewardTransactionListCommandMock>();
            commandBinder.Bind<RedeemRewardSignal>().To<PostRedeemRewardCommandMock>();
            commandBinder.Bind<ClaimRewardSignal>().To<PostClaimRewardCommandMock>();
        }

        protected override void MapMediators()
        {
            base.MapMediators();
            mediationBinder.Bind<TTRewardTestView>().To<TTRewardTestMediator>();
        }
    }

    /// <summary>
    /// The reward test scene's root object.
    /// </summary>
    public class TTRewardTestContextView : ContextView
    {
        void Awake()
        {
            context = new TTRewardTestContext(this);
        }
    }
}
