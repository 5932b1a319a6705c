/*
 * Carries the commands parsed in one polling tick to ReceivedDataEvent subscribers.
 */
using System;
using System.Collections.Generic;

namespace LR_USB
{
    public class receivedFTDIDataEventArgs : EventArgs
    {
        public List<string> cmds { get; set; }
        public receivedFTDIDataEventArgs()
        {
            
        }
    }
}
