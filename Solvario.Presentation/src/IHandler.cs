/*
 * Contract for something that can be invoked with one view action and returns a bool result.
 */
using System.Windows;

namespace Solvario.Presentation
{
    internal interface IHandler
    {
        bool Invoke(ViewAction viewAction);
    }
}
