/// <summary>
/// Base for mentor controllers: CreateEmpty yields a blank MentorViewModel and CreateMentor casts
/// Create's result. Initialize forwards to the abstract InitializeMentor. No commands are wired.
/// </summary>
public abstract class MentorControllerBase : Controller
{
	public override void WireCommands(ViewModel viewModel)
	{
	}

	public override ViewModel CreateEmpty()
	{
		return new MentorViewModel();
	}
	
	public virtual MentorViewModel CreateMentor()
	{
		return (MentorViewModel)Create();
	}
	
	public abstract void InitializeMentor(MentorViewModel mentor);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeMentor((MentorViewModel)viewModel);
	}

}
