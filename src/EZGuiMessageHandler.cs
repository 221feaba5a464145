/*
 * Shows pickup messages from a fixed pool of SpriteText clones that fade in at a start point and
 * then fade out. Each new message pushes the ones already active downward, messages beyond the
 * pool size wait in a queue, and UpdateMessages, called each frame, starts a queued message and
 * drops finished ones from the active list. A slot can be reused only once its fade-out has
 * completed, which UseAgain tracks. Init must run first, since it builds the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZGuiMessageHandler
{
	private class GuiMessage
	{
		private static float aspectRatio = 1f;

		private SpriteText text;

		public bool IsActive
		{
			get;
			set;
		}

		public bool UseAgain
		{
			get;
			set;
		}

		public void Set(GameObject gameObject)
		{
			this.text = gameObject.GetComponent<SpriteText>();
			this.IsActive = false;
			this.UseAgain = true;
		}

		/// <summary>
		/// A true status fades in with the given text, and a false one fades out from where the
		/// text stands; both make the text visible at the given position.
		/// </summary>
		public void Activate(bool status, string pickedUp, Vector3 position)
		{
			this.text.Hide(false);
			this.text.transform.position = position;
			this.IsActive = status;
			if (status)
			{
				this.UseAgain = false;
				this.text.Text = pickedUp;
				FadeText.Do(this.text, EZAnimation.ANIM_MODE.By, new Color(1f, 1f, 1f, 1f), EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1f, 0f, new EZAnimation.CompletionDelegate(this.AnimationTest), new EZAnimation.CompletionDelegate(this.AnimationFadeInComplete));
			}
			else
			{
				FadeText.Do(this.text, EZAnimation.ANIM_MODE.By, new Color(-1f, -1f, -1f, -1f), EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1f, 0f, new EZAnimation.CompletionDelegate(this.AnimationTest), new EZAnimation.CompletionDelegate(this.AnimationFadeOutComplete));
			}
		}

		public void Inactivate()
		{
			if (this.text != null)
			{
				this.text.StopAllCoroutines();
				this.text.Hide(true);
			}
		}

		private void AnimationFadeOutComplete(EZAnimation anim)
		{
			this.UseAgain = true;
		}

		private void AnimationFadeInComplete(EZAnimation anim)
		{
			// Finishing the fade-in at once starts the fade-out in place, and only the fade-out's
			// completion frees the slot.
			this.Activate(false, string.Empty, this.text.transform.position);
		}

		private void AnimationTest(EZAnimation anim)
		{
		}

		public void MoveUp(int amount)
		{
			// With aspectRatio 1, MoveUp(-2) shifts the text by -1.4 on y.
			this.text.transform.position += new Vector3(0f, amount * EZGuiMessageHandler.GuiMessage.aspectRatio * 0.7f, 0f);
		}

		public bool UpdateCurrent(float timeDelta)
		{
			return this.UseAgain;
		}
	}

	private const float ShowTime = 3f;

	private EZGuiMessageHandler.GuiMessage[] messages;

	private int countActiveMessages;

	private int messagesMax;

	private int currentActive;

	private List<EZGuiMessageHandler.GuiMessage> activeMessages = new List<EZGuiMessageHandler.GuiMessage>();

	private List<string> queMessage = new List<string>();

	private Vector3 start;

	private EZGuiContentLoader contentLoader;

	public void Init(int count, Vector3 start, bool right)
	{
		this.start = start;
		this.contentLoader = LevelSpawnController.EZContentLoader;
		this.messages = new EZGuiMessageHandler.GuiMessage[count];
		this.messagesMax = count;
		this.activeMessages.Clear();
		this.queMessage.Clear();
		for (int i = 0; i < count; i++)
		{
			this.messages[i] = new EZGuiMessageHandler.GuiMessage();
			if (right)
			{
				this.messages[i].Set((GameObject)UnityEngine.Object.Instantiate(this.contentLoader.PickupShow));
			}
			else
			{
				this.messages[i].Set((GameObject)UnityEngine.Object.Instantiate(this.contentLoader.PickupShow2));
			}
		}
	}

	public void Restart()
	{
		this.activeMessages.Clear();
		this.queMessage.Clear();
		for (int i = 0; i < this.messages.Length; i++)
		{
			this.messages[i].Inactivate();
		}
	}

	public void AddMessage(string message)
	{
		if (this.activeMessages.Count < this.messagesMax)
		{
			// currentActive runs one past the end after the last slot is taken, so it wraps to 0
			// here.
			if (this.currentActive > this.messages.Length - 1)
			{
				this.currentActive = 0;
			}
			for (int j = 0; j < this.messages.Length; j++)
			{
				// The search starts at currentActive and wraps, e.g. with 3 slots and
				// currentActive 2 it tries slots 2, 0, 1 and takes the first reusable one.
				int i = (this.currentActive + j) % this.messages.Length;
				if (this.messages[i].UseAgain)
				{
					this.currentActive = i + 1;
					this.messages[i].Activate(true, message, this.start);
					// Active messages are moved before the new one joins the list, so the new
					// message stays at start.
					this.MoveUpCurrent();
					this.activeMessages.Add(this.messages[i]);
					break;
				}
			}
		}
		else
		{
			this.queMessage.Add(message);
		}
	}

	public void MoveUpCurrent()
	{
		for (int i = 0; i < this.activeMessages.Count; i++)
		{
			this.activeMessages[i].MoveUp(-2);
		}
	}

	public void AddFromQue()
	{
		if (this.currentActive > this.messages.Length - 1)
		{
			this.currentActive = 0;
		}
		// Only the slot at currentActive is tried; if it is still fading, the message stays queued
		// for a later call.
		if (this.messages[this.currentActive].UseAgain)
		{
			this.messages[this.currentActive].Activate(true, this.queMessage[0], this.start);
			this.MoveUpCurrent();
			this.activeMessages.Add(this.messages[this.currentActive]);
			this.queMessage.Remove(this.queMessage[0]);
			this.currentActive++;
		}
	}

	public void UpdateMessages(float timeDelta)
	{
		if (this.queMessage.Count > 0 && this.activeMessages.Count < this.messagesMax)
		{
			this.AddFromQue();
		}
		for (int i = 0; i < this.activeMessages.Count; i++)
		{
			// At most one finished message leaves the list per call, since the loop stops after a
			// removal.
			if (this.activeMessages[i].UpdateCurrent(timeDelta))
			{
				this.activeMessages.Remove(this.activeMessages[i]);
				break;
			}
		}
	}
}
