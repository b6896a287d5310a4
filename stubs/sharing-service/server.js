// Stand-in for the talk sharing web service, which can't be had: keeps talks in memory and
// answers UDTServiceClient's POSTs ({base}/{action}, JSON body). createTalk, postMessage and
// postOption stand in for the talk's host, whose program is not in these sources.
// Usage: node server.js [port]   (listens on 127.0.0.1)
'use strict';
const http = require('http');

const talks = new Map(); // talkId -> { entryKey, meta, users: Set, locks: Map, messages: [], options: [], seen: Map }
let nextUserId = 1;

const actions = {
  initialize: () => ({ status: 1, users: { id: 'user' + nextUserId++ } }),
  createTalk: (b) => {
    talks.set(b.talkId, { entryKey: b.entryKey, meta: b.meta || '', users: new Set(),
      locks: new Map(), messages: [], options: [], seen: new Map() });
    return { status: 1 };
  },
  signTalk: (b, talk) => {
    if (!talk || talk.entryKey !== b.entryKey) return { status: 4 };
    talk.users.add(b.userId);
    return { status: 1, meta: talk.meta };
  },
  awayTalk: (b, talk) => {
    if (talk) talk.users.delete(b.userId);
    return { status: 1 };
  },
  lockMessage: (b, talk) => {
    if (!talk) return { status: 4 };
    const holder = talk.locks.get(b.utteranceIdentifier);
    if (holder !== undefined && holder !== b.userId) return { status: 1, result: false };
    talk.locks.set(b.utteranceIdentifier, b.userId);
    return { status: 1, result: true };
  },
  unlockMessage: (b, talk) => {
    if (!talk) return { status: 4 };
    if (talk.locks.get(b.utteranceIdentifier) !== b.userId) return { status: 1, result: false };
    talk.locks.delete(b.utteranceIdentifier);
    return { status: 1, result: true };
  },
  checkTalk: (b) => ({
    status: 1,
    check: (b.talkIds || []).map((id) => ({ talkId: id, open: talks.has(id) })),
  }),
  postMessage: (b, talk) => {
    if (!talk) return { status: 4 };
    const m = { uid: b.uid, eid: b.eid, meta: b.meta };
    if (b.image !== undefined) m.image = b.image;
    talk.messages.push(m);
    return { status: 1 };
  },
  postOption: (b, talk) => {
    if (!talk) return { status: 4 };
    talk.options.push({ uid: b.uid, meta: b.meta });
    return { status: 1 };
  },
  // What came since this user's previous call; everything at the first.
  messages: (b, talk) => {
    if (!talk || talk.entryKey !== b.entryKey) return { status: 4, messages: [], options: [] };
    const seen = talk.seen.get(b.userId) || { messages: 0, options: 0 };
    talk.seen.set(b.userId, { messages: talk.messages.length, options: talk.options.length });
    return { status: 1, messages: talk.messages.slice(seen.messages), options: talk.options.slice(seen.options) };
  },
};

const server = http.createServer((req, res) => {
  let body = '';
  req.on('data', (chunk) => { body += chunk; });
  req.on('end', () => {
    const action = actions[req.url.split('?')[0].split('/').pop()];
    let parsed;
    try { parsed = JSON.parse(body || '{}'); } catch (e) { parsed = null; }
    const answer = req.method === 'POST' && action && parsed ? action(parsed, talks.get(parsed.talkId)) : null;
    res.writeHead(answer ? 200 : 400, { 'Content-Type': 'application/json' });
    res.end(JSON.stringify(answer || { status: 0 }));
  });
});

server.listen(Number(process.argv[2] || 8801), '127.0.0.1', () => {
  console.log('sharing service stand-in listening on ' + server.address().port);
});
