// Stand-in for the kana reading web service, which can't be had. Answers what translateEx sends:
// POST {root}{year}/{grade}?appId=... with { userId, timestamp, message, items }. The message is
// split into words with kuromoji; each word gets its reading in hiragana (a word the caller sent
// in items keeps the caller's kana) and kanjiGrade: one digit a kanji, its school grade 1-6 from
// the kanji package, 7 for another joyo kanji; "9999" when a kanji is outside those; "" when the
// word has no kanji. A body without message gets 400.
// Usage: node server.js [port]   (listens on 127.0.0.1)
'use strict';
const http = require('http');
const path = require('path');
const kuromoji = require('kuromoji');
const kanji = require('kanji');

const grades = new Map();
[['1', kanji.grade.g01()], ['2', kanji.grade.g02()], ['3', kanji.grade.g03()], ['4', kanji.grade.g04()],
  ['5', kanji.grade.g05()], ['6', kanji.grade.g06()], ['7', kanji.grade.g08()]]
  .forEach(([grade, list]) => list.forEach((k) => { if (!grades.has(k)) grades.set(k, grade); }));

const isKanji = (c) => /[\u3400-\u9fff\uf900-\ufaff]/.test(c);
const toHiragana = (s) => s.replace(/[\u30a1-\u30f6]/g, (c) => String.fromCharCode(c.charCodeAt(0) - 0x60));

function kanjiGrade(word) {
  const digits = [...word].filter(isKanji).map((c) => grades.get(c));
  return digits.includes(undefined) ? '9999' : digits.join('');
}

function answer(tokenizer, body) {
  const given = new Map((body.items || []).map((item) => [item.word, item.kana]));
  return tokenizer.tokenize(body.message).map((t) => ({
    word: t.surface_form,
    kana: given.has(t.surface_form) ? given.get(t.surface_form) : toHiragana(t.reading || t.surface_form),
    kanjiGrade: kanjiGrade(t.surface_form),
  }));
}

kuromoji.builder({ dicPath: path.join(path.dirname(require.resolve('kuromoji')), '..', 'dict') }).build((err, tokenizer) => {
  if (err) throw err;
  const server = http.createServer((req, res) => {
    let body = '';
    req.on('data', (chunk) => { body += chunk; });
    req.on('end', () => {
      let parsed = null;
      try { parsed = JSON.parse(body); } catch (e) { parsed = null; }
      const ok = req.method === 'POST' && parsed && typeof parsed.message === 'string';
      res.writeHead(ok ? 200 : 400, { 'Content-Type': 'application/json' });
      res.end(JSON.stringify(ok ? { items: answer(tokenizer, parsed) } : { error: 'message is required' }));
    });
  });
  server.listen(Number(process.argv[2] || 8802), '127.0.0.1', () => {
    console.log('reading service stand-in listening on ' + server.address().port);
  });
});
