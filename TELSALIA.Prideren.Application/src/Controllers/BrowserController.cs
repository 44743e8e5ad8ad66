/*
 * Opens a page that shows the given URL through a BrowserViewModel under the given title; the
 * account page uses it for registration and password reset.
 */
using TELSALIA.Prideren.Application.Interfaces;
using TELSALIA.Data.Prideren.Interfaces;
using TELSALIA.Data.Prideren.Models;
using TELSALIA.Prideren.Application.ViewModels;

using TELSALIA.Library.Classes;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using ZXing;
using System;

namespace TELSALIA.Prideren.Application.Controllers
{
    public class BrowserController : BaseController
    {
        public Page Index(string url, string title)
        {
            return this.Page(new BrowserViewModel(url), "Index", title);
        }
    }
}
