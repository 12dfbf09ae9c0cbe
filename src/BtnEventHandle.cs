/*
 * The same sender-and-EventArgs delegate shape as AnimationCompleted, under another name.
 */
using System;

public delegate void BtnEventHandle(object sender, EventArgs e);
