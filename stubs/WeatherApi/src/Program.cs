// Stand-in for the weather services that the messenger's add-in Pogodynka (012) reads, for the tests
// and runs of this suite: the pogodynka JSON API and the ICM meteogram images.
// Usage: dotnet WeatherApi.dll <port> <data.json>; listens on http://127.0.0.1:<port>/, prints "ready".
// The data file holds the API keys and, per city, its ICM grid point and hourly temperatures by day:
//   {"keys": ["k"], "cities": [{"name": "Jasionna", "row": 409, "col": 234,
//                               "days": {"2024-03-15": [t00, t01, ..., t23]}}]}
//  * GET /weather/historical?type=json&key=k&city=c&date=yyyy-MM-dd -> the day's weather of the city as
//    JSON {"city", "date", "temperature": {"min", "max", "avg"}, "hourly": [{"hour", "temperature"}]}.
//    A wrong key gets 401, an unknown city or a day without data 404, each with {"error": text}.
//  * GET /um/metco/mgram_pict.php?ntype=0u&fdate=yyyyMMddHH&row=r&col=c&lang=pl -> the meteogram of the
//    city at grid point (row, col) for that day as a PNG: the hourly temperatures as a curve over a
//    grid (a line every 3 hours and every 5 degrees, the 0 degree line darker). 404 for an unknown
//    grid point or a day without data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

namespace WeatherApiStandIn
{
    class City
    {
        public string Name;
        public int Row, Col;
        public Dictionary<string, double[]> Days = new Dictionary<string, double[]>();
    }

    static class Program
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static readonly List<City> cities = new List<City>();

        static void Main(string[] args)
        {
            using (JsonDocument data = JsonDocument.Parse(File.ReadAllText(args[1])))
            {
                foreach (JsonElement k in data.RootElement.GetProperty("keys").EnumerateArray()) keys.Add(k.GetString());
                foreach (JsonElement c in data.RootElement.GetProperty("cities").EnumerateArray())
                {
                    City city = new City { Name = c.GetProperty("name").GetString(), Row = c.GetProperty("row").GetInt32(), Col = c.GetProperty("col").GetInt32() };
                    foreach (JsonProperty day in c.GetProperty("days").EnumerateObject())
                        city.Days[day.Name] = day.Value.EnumerateArray().Select(t => t.GetDouble()).ToArray();
                    cities.Add(city);
                }
            }
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception ex) { Answer(ctx, 500, Error(ex.Message)); }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            string path = ctx.Request.Url.AbsolutePath;
            if (path == "/weather/historical")
            {
                if (!keys.Contains(q["key"] ?? "")) { Answer(ctx, 401, Error("invalid api key")); return; }
                if (q["type"] != "json") { Answer(ctx, 400, Error("unsupported type: " + q["type"])); return; }
                City city = cities.FirstOrDefault(c => string.Equals(c.Name, q["city"], StringComparison.OrdinalIgnoreCase));
                if (city == null) { Answer(ctx, 404, Error("unknown city: " + q["city"])); return; }
                string date = q["date"] ?? "";
                if (!city.Days.TryGetValue(date, out double[] temps)) { Answer(ctx, 404, Error("no data for " + city.Name + " on " + date)); return; }
                Answer(ctx, 200, JsonSerializer.Serialize(new
                {
                    city = city.Name,
                    date,
                    temperature = new { min = temps.Min(), max = temps.Max(), avg = Math.Round(temps.Average(), 1) },
                    hourly = temps.Select((t, h) => new { hour = h.ToString("00") + ":00", temperature = t })
                }));
            }
            else if (path == "/um/metco/mgram_pict.php")
            {
                City city = cities.FirstOrDefault(c => c.Row.ToString() == q["row"] && c.Col.ToString() == q["col"]);
                if (city == null) { Answer(ctx, 404, Error("no grid point row=" + q["row"] + " col=" + q["col"])); return; }
                string fdate = q["fdate"] ?? "";
                DateTime day;
                if (fdate.Length < 8 || !DateTime.TryParseExact(fdate.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                    || !city.Days.TryGetValue(day.ToString("yyyy-MM-dd"), out double[] temps))
                {
                    Answer(ctx, 404, Error("no forecast for " + fdate));
                    return;
                }
                byte[] png = Meteogram(temps);
                ctx.Response.StatusCode = 200;
                ctx.Response.ContentType = "image/png";
                ctx.Response.ContentLength64 = png.Length;
                ctx.Response.OutputStream.Write(png, 0, png.Length);
                ctx.Response.Close();
            }
            else
                Answer(ctx, 404, Error("not found: " + path));
        }

        static string Error(string text) { return JsonSerializer.Serialize(new { error = text }); }

        static void Answer(HttpListenerContext ctx, int status, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        // The meteogram: 480 x 240 RGB, 20 px for each hour, 5 degrees per grid line.
        const int W = 480, H = 240;

        static byte[] Meteogram(double[] temps)
        {
            byte[,,] px = new byte[H, W, 3];
            for (int y = 0; y < H; y++) for (int x = 0; x < W; x++) Set(px, x, y, 255, 255, 255);
            double lo = Math.Floor(Math.Min(temps.Min(), 0) / 5) * 5 - 5, hi = Math.Ceiling(Math.Max(temps.Max(), 0) / 5) * 5 + 5;
            Func<double, int> Y = t => (int)Math.Round((H - 1) * (hi - t) / (hi - lo));
            Func<int, int> X = h => 10 + h * 20;
            for (double t = lo; t <= hi; t += 5)
                for (int x = 0; x < W; x++) { byte g = t == 0 ? (byte)96 : (byte)210; Set(px, x, Y(t), g, g, g); }
            for (int h = 0; h < 24; h += 3)
                for (int y = 0; y < H; y++) Set(px, X(h), y, 210, 210, 210);
            for (int h = 0; h + 1 < temps.Length; h++)
                Line(px, X(h), Y(temps[h]), X(h + 1), Y(temps[h + 1]));
            for (int h = 0; h < temps.Length; h++)
                for (int dy = -2; dy <= 2; dy++) for (int dx = -2; dx <= 2; dx++) Set(px, X(h) + dx, Y(temps[h]) + dy, 200, 0, 0);
            return Png(px);
        }

        static void Set(byte[,,] px, int x, int y, byte r, byte g, byte b)
        {
            if (x < 0 || y < 0 || x >= W || y >= H) return;
            px[y, x, 0] = r; px[y, x, 1] = g; px[y, x, 2] = b;
        }

        static void Line(byte[,,] px, int x0, int y0, int x1, int y1)
        {
            int dx = Math.Abs(x1 - x0), dy = -Math.Abs(y1 - y0), sx = x0 < x1 ? 1 : -1, sy = y0 < y1 ? 1 : -1, err = dx + dy;
            while (true)
            {
                Set(px, x0, y0, 220, 0, 0);
                if (x0 == x1 && y0 == y1) return;
                int e2 = 2 * err;
                if (e2 >= dy) { err += dy; x0 += sx; }
                if (e2 <= dx) { err += dx; y0 += sy; }
            }
        }

        // PNG: signature, IHDR (8-bit RGB), one zlib IDAT with filter 0 per row, IEND.
        static byte[] Png(byte[,,] px)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < H; y++)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < W; x++) { z.WriteByte(px[y, x, 0]); z.WriteByte(px[y, x, 1]); z.WriteByte(px[y, x, 2]); }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] ihdr = new byte[13];
            BigEndian(ihdr, 0, W); BigEndian(ihdr, 4, H); ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            byte[] crc = new byte[4];
            BigEndian(crc, 0, (int)Crc32(head.Skip(4).Concat(data)));
            s.Write(crc);
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static uint Crc32(IEnumerable<byte> bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }
}
