// Stand-in for the MVVM framework (uFrame 1.x family): commands. A command calls the controller
// method it was wired to, then raises OnCommandExecuted, whether it runs through
// ViewBase.ExecuteCommand or through a direct Execute().
using System;

public interface ICommand
{
    event Action OnCommandExecuted;

    /// <summary>The argument the next Execute passes on; ViewBase.ExecuteCommand(command, arg) sets it.</summary>
    object Parameter { get; set; }

    void Execute();
}

public abstract class CommandBase : ICommand
{
    public event Action OnCommandExecuted;

    public object Parameter { get; set; }

    public void Execute()
    {
        Run();
        if (OnCommandExecuted != null) OnCommandExecuted();
    }

    protected abstract void Run();

    /// <summary>The parameter as TArg; default(TArg) when none was given.</summary>
    protected TArg Argument<TArg>()
    {
        return Parameter == null ? default(TArg) : (TArg)Parameter;
    }
}

public class Command : CommandBase
{
    private readonly Action _handler;

    public Command(Action handler) { _handler = handler; }

    protected override void Run() { _handler(); }
}

public class CommandWith<T> : CommandBase
{
    private readonly Action<T> _handler;

    public CommandWith(Action<T> handler) { _handler = handler; }

    protected override void Run() { _handler(Argument<T>()); }
}

public class CommandWithSender<TSender> : CommandBase
{
    private readonly TSender _sender;
    private readonly Action<TSender> _handler;

    public CommandWithSender(TSender sender, Action<TSender> handler)
    {
        _sender = sender;
        _handler = handler;
    }

    protected override void Run() { _handler(_sender); }
}

public class CommandWithSenderAndArgument<TSender, TArgument> : CommandBase
{
    private readonly TSender _sender;
    private readonly Action<TSender, TArgument> _handler;

    public CommandWithSenderAndArgument(TSender sender, Action<TSender, TArgument> handler)
    {
        _sender = sender;
        _handler = handler;
    }

    protected override void Run() { _handler(_sender, Argument<TArgument>()); }
}
