/*
 * A delegate type that takes a sender and EventArgs and returns nothing.
 */
using System;

public delegate void AnimationCompleted(object sender, EventArgs e);
