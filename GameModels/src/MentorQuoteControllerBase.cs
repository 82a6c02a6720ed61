/*
 * Abstract controller base for mentor quotes that creates empty MentorQuoteViewModel instances,
 * exposes the container's MentorQuoteViewModel, and routes Initialize to the subclass's
 * InitializeMentorQuote.
 */
using UnityEngine;

public abstract class MentorQuoteControllerBase : Controller
{

	public virtual MentorQuoteViewModel MentorQuote {
		get { return this.Container.Resolve<MentorQuoteViewModel>(); }
	}

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()
	{

		return new MentorQuoteViewModel ();

	}

	public virtual MentorQuoteViewModel CreateMentorQuote ()
	{

		return (MentorQuoteViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		// A direct cast, so another view model type throws InvalidCastException.
		this.InitializeMentorQuote ((MentorQuoteViewModel)viewModel);
	}

	public abstract void InitializeMentorQuote (MentorQuoteViewModel mentorQuote);
}
