/*
 * Suppresses repeats of the same dialog text for a fixed number of ticks. The constructor
 * registers ProcessMessageDelay with FrameCreator, which counts down every entry.
 * MessageCheckDelay returns false while the same text is still active; otherwise it claims an
 * inactive entry or adds one, and returns true. Destruct unregisters the callback.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.FrameManager;
using UnityEngine;

public class DialogRepeatController
{
    private const int DELAY = 500;

    private List<MessageDelay> _messageDelayList = new List<MessageDelay>();

    public DialogRepeatController()
    {
        FrameCreator.AddNormal(ProcessMessageDelay);
    }

    private void ProcessMessageDelay()
    {
        _messageDelayList.ForEach(e => e.Process());
    }

    public bool MessageCheckDelay(string text)
    {
        // Only active entries block a message; an expired entry with the same text is reused like
        // any other.
        if (_messageDelayList.Exists(e => e.Message == text && e.IsActive == true))
        {
            return false;
        }

        // Inactive entries are recycled, so the list grows only to the peak number of messages
        // active at the same time.
        var deactiveMessage = _messageDelayList.Find(e => e.IsActive == false);

        if (deactiveMessage != null)
        {
            deactiveMessage.SetNewData(text, DELAY);
        }
        else
        {
            deactiveMessage = new MessageDelay(text, DELAY);
            _messageDelayList.Add(deactiveMessage);
        }

        return true;
    }

    public void Destruct()
    {
        _messageDelayList.Clear();
        FrameCreator.RemoveNormal(ProcessMessageDelay);
    }

    private class MessageDelay
    {
        private string _message;
        private int _delay;
        private bool _isActive;

        public MessageDelay(string message, int delay)
        {
            SetNewData(message, delay);
        }

        public string Message
        {
            get
            {
                return _message;
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
        }

        /// <summary>
        /// Counts down first and deactivates only on the call after reaching zero, so with DELAY
        /// 500 an entry stays active for 501 calls.
        /// </summary>
        public void Process()
        {
            if (_delay > 0)
            {
                _delay--;
            }
            else
            {
                _isActive = false;
            }
        }

        public void SetNewData(string message, int delay)
        {
            _message = message;
            _delay = delay;
            _isActive = true;
        }
    }
}
