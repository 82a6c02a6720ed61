using System.Collections.Generic;
using NetworkApi.DataObjects;

namespace Assets.MarketMadnessGame._Scripts
{
	/// <summary>
	/// Rate points of one trade, keyed by time in milliseconds. The older half of the first batch
	/// is the history the graph is laid out with (FirstBuffer); every later point waits in the
	/// buffer until GetData hands it out, so the line is drawn a little behind the live rate.
	/// </summary>
	public class Feeder
	{
		/// <summary>
		/// With fewer points than this waiting, the line generator asks the server for more.
		/// </summary>
		private const int MinValues = 20;
		private const long DefaultStep = 1000;
		/// <summary>
		/// Share of the start rate a tutorial line moves by over the bet, e.g. 1.0800 to 1.0811.
		/// </summary>
		private const float TutorialMove = 0.001f;

		private readonly Queue<FeedData> _buffer = new Queue<FeedData>();
		private long _lastTime;

		public Feeder()
		{
			FirstBuffer = new List<FeedData>();
		}

		public List<FeedData> FirstBuffer { get; private set; }

		/// <summary>
		/// Time between two points of the first batch.
		/// </summary>
		public long BaseStep { get; private set; }

		/// <summary>
		/// Key to start playing from: the time of the last history point.
		/// </summary>
		public long NextKey { get; private set; }

		/// <summary>
		/// Newest point drawn so far; null before the first batch.
		/// </summary>
		public FeedData lastFeed { get; private set; }

		/// <summary>
		/// Points taken in so far.
		/// </summary>
		public int Count { get; private set; }

		public bool HasEnoughValues
		{
			get { return _buffer.Count >= MinValues; }
		}

		/// <summary>
		/// Adds points given as objects with TimeMsec, Rate, GuessDown and GuessUp. Points not newer
		/// than the newest one held are skipped, so overlapping batches add only what is new.
		/// </summary>
		public void AddValues(JSONArray arr)
		{
			List<FeedData> values = new List<FeedData>();
			for (int i = 0; i < arr.Count; i++)
			{
				JSONNode node = arr[i];
				values.Add(new FeedData(node["TimeMsec"].AsLong, node["Rate"].AsFloat, node["GuessDown"].AsFloat, node["GuessUp"].AsFloat));
			}
			values.Sort((a, b) => a.TimeMsec.CompareTo(b.TimeMsec));
			values.RemoveAll(feed => {
				if (feed.TimeMsec <= _lastTime)
					return true;
				_lastTime = feed.TimeMsec;
				return false;
			});
			if (values.Count == 0)
				return;
			Count += values.Count;

			if (FirstBuffer.Count == 0)
			{
				int history = (values.Count + 1) / 2;
				BaseStep = values.Count > 1 ? values[1].TimeMsec - values[0].TimeMsec : DefaultStep;
				FirstBuffer.AddRange(values.GetRange(0, history));
				values.RemoveRange(0, history);
				lastFeed = FirstBuffer[history - 1];
				NextKey = lastFeed.TimeMsec;
			}
			values.ForEach(_buffer.Enqueue);
		}

		/// <summary>
		/// The next waiting point if its time is not after key, and it becomes lastFeed; otherwise a
		/// point with TimeMsec -1, and the caller moves key on.
		/// </summary>
		public FeedData GetData(long key)
		{
			if (_buffer.Count == 0 || _buffer.Peek().TimeMsec > key)
				return new FeedData(-1, 0);
			lastFeed = _buffer.Dequeue();
			return lastFeed;
		}

		/// <summary>
		/// Replaces the waiting points with a scripted line from startValue that lasts the bet's
		/// duration in seconds: it moves the bet's way at step 1, so the first tutorial bet wins,
		/// and against it at step 2, where the tutorial shows the power-ups. Live points newer than
		/// the line follow it.
		/// </summary>
		public void setTutorialMode(Bet bet, float startValue, int step, float duration)
		{
			_buffer.Clear();
			float direction = (bet == Bet.Up) == (step == 1) ? 1 : -1;
			long start = lastFeed.TimeMsec;
			int points = (int)(duration * 1000 / BaseStep) + 1;
			for (int i = 1; i <= points; i++)
			{
				_lastTime = start + i * BaseStep;
				_buffer.Enqueue(new FeedData(_lastTime, startValue * (1 + direction * TutorialMove * i / points)));
			}
			Count += points;
		}
	}
}
