/*
 * Pairs ShellWindow with ShellWindowController and UiShellWindow; App creates it at startup.
 */
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class ShellWindowDescription : WindowDescription<Samples.ShellWindow, ShellWindowController, UiShellWindow>
    {
    }
}
