// Stand-in for the Spine runtime's AnimationState, TrackEntry, Animation and Event: tracks play on game time, firing Start/Interrupt/End/Dispose/Complete and timed events.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class EventData
	{
		public EventData(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public class Event
	{
		public Event(float time, EventData data) { Time = time; Data = data; }
		public EventData Data { get; private set; }
		public float Time { get; private set; }
	}

	public class Animation
	{
		public string name;
		public float duration;
		public List<Event> events;

		public Animation(string name, float duration, params Event[] events)
		{
			this.name = name;
			this.duration = duration;
			this.events = new List<Event>(events);
			// Events are kept on the animation itself, sorted by time, where Spine reads them from
			// an event timeline.
			this.events.Sort((a, b) => a.Time.CompareTo(b.Time));
		}

		public string Name => name;
	}

	public class TrackEntry
	{
		public Animation animation;
		internal TrackEntry next;
		internal float delay, last = -1f;
		internal int passes;
		internal bool done;

		public Animation Animation => animation;
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; internal set; }
	}

	public class AnimationState
	{
		const float Eps = 1e-4f;
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
		public event TrackEntryDelegate Start, Interrupt, End, Dispose, Complete;
		public event TrackEntryEventDelegate Event;

		readonly Func<string, Animation> find;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public AnimationState(Func<string, Animation> find) { this.find = find; }

		public IEnumerable<TrackEntry> Tracks => tracks;

		public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

		TrackEntry NewEntry(int track, string name, bool loop)
		{
			var anim = find(name);
			if (anim == null) throw new ArgumentException("Animation not found: " + name, "animationName");
			while (tracks.Count <= track) tracks.Add(null);
			return new TrackEntry { animation = anim, TrackIndex = track, Loop = loop };
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var entry = NewEntry(trackIndex, animationName, loop);
			Replace(tracks[trackIndex], entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			var entry = NewEntry(trackIndex, animationName, loop);
			var last = tracks[trackIndex];
			if (last == null)
			{
				entry.delay = Math.Max(delay, 0);
				Replace(null, entry);
				return entry;
			}
			while (last.next != null) last = last.next;
			if (delay <= 0)
			{
				float d = last.animation.duration;
				if (d <= 0) delay += last.TrackTime;
				else if (last.Loop) delay += d * (1 + (int)((last.TrackTime + Eps) / d));
				else delay += Math.Max(d, last.TrackTime);
			}
			entry.delay = delay;
			last.next = entry;
			return entry;
		}

		// The new entry takes the track: the old one is interrupted, ends and is disposed with its queue.
		void Replace(TrackEntry old, TrackEntry entry)
		{
			tracks[entry.TrackIndex] = entry;
			if (old != null) Fire(Interrupt, old);
			Fire(Start, entry);
			if (old != null) Finish(old);
		}

		void Finish(TrackEntry old)
		{
			Fire(End, old);
			for (var n = old.next; n != null; n = n.next) Fire(Dispose, n);
			old.next = null;
			Fire(Dispose, old);
		}

		public void ClearTrack(int trackIndex)
		{
			var e = GetCurrent(trackIndex);
			if (e == null) return;
			tracks[trackIndex] = null;
			Finish(e);
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
		}

		void Fire(TrackEntryDelegate d, TrackEntry e) { if (d != null) d(e); }

		/// <summary>
		/// Track time here advances at rate one with no mixing, and timed events and Complete fire
		/// during Update; in Spine each entry's TimeScale scales time and those events fire when
		/// the state is applied to a skeleton.
		/// </summary>
		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				var e = tracks[i];
				if (e == null) continue;
				float d = delta;
				if (e.delay > 0)
				{
					e.delay -= d;
					if (e.delay > 0) continue;
					d = -e.delay;
					e.delay = 0;
				}
				Advance(e, d);
				// A queued entry starts once the current one has played up to its delay.
				while (tracks[i] == e && e.next != null && e.TrackTime + Eps >= e.next.delay)
				{
					var next = e.next;
					e.next = null;
					float rest = e.TrackTime - next.delay;
					next.delay = 0;
					Replace(e, next);
					e = next;
					if (tracks[i] == e) Advance(e, Math.Max(rest, 0));
				}
			}
		}

		// Events between the last time and now fire in order; each pass's end fires Complete.
		void Advance(TrackEntry e, float d)
		{
			float last = e.last, now = e.TrackTime + d;
			e.TrackTime = now;
			e.last = now;
			float dur = e.animation.duration;
			while (!e.done)
			{
				float start = e.passes * dur, end = start + dur;
				foreach (var ev in e.animation.events)
				{
					float at = start + ev.Time;
					if (at > last + Eps && at <= now + Eps && ev.Time <= dur)
					{
						Event?.Invoke(e, ev);
						if (tracks[e.TrackIndex] != e) return;
					}
				}
				if (end > now + Eps) return;
				e.passes++;
				if (!e.Loop || dur <= 0) e.done = true;
				Fire(Complete, e);
				if (tracks[e.TrackIndex] != e) return;
				last = end;
			}
		}
	}
}
