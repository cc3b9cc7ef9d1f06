/*
 * Declares the handler signature for menu click events carrying MenuClickEventArgs.
 */
using Corecsharp_nwfview;

internal delegate void MenuClickEventHandler(object sender, MenuClickEventArgs e);
