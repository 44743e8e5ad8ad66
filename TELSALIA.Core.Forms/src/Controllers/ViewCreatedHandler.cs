/*
 * Delegate type for event handlers that receive the sending object and a ViewEventArgs instance.
 */
using Ninject;
using Ninject.Modules;
using TELSALIA.Core.Forms.Interfaces;
using TELSALIA.Core.Forms.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace TELSALIA.Core.Forms.Controllers
{
    public delegate void ViewCreatedHandler(object sender, ViewEventArgs e);
}
