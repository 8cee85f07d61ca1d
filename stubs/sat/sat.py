#!/usr/bin/env python3
"""Stand-in for the SAT portals (cfdiau.sat.gob.mx, portalcfdi.facturaelectronica.sat.gob.mx,
cfdidescargamasivasolicitud.clouda.sat.gob.mx), which can't be had here.

Serves https on 127.0.0.1:443 with the certificate made by setup.sh; accounts and CFDIs come
from data.json beside this file. The sign-in is plain (RFC and CIEC, the captcha is not checked).
Usage: python3 sat.py [--cert FILE --key FILE --port N]
"""
import argparse, html, json, os, secrets, ssl, threading
from datetime import date, datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, "data.json"), encoding="utf-8") as f:
    DATA = json.load(f)
ACCOUNTS = {a["rfc"]: a["ciec"] for a in DATA["accounts"]}
CFDIS = {c["uuid"]: c for c in DATA["cfdis"]}
SESSIONS = {}  # session id -> RFC
LOCK = threading.Lock()
COOKIE = "SATSESSION"
SUCCESS_V4 = "https://cfdiau.sat.gob.mx/nidp/app?sid=0"
SUCCESS_DM = "https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon&sid=1&option=credential&sid=1"
FAILURE = "https://cfdiau.sat.gob.mx/nidp/app/login?sid=0&sid=0"
MAX_ROWS = 500

def page(title, body, head=""):
    return ("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>%s</title>%s</head><body>%s</body></html>"
            % (html.escape(title), head, body))

# Moves the browser on a second after this page has completed, so the forms have handled it first.
def moving_on(url):
    return page("SAT", "<p>Redirigiendo...</p>", "<script>window.addEventListener('load', function () {"
                " setTimeout(function () { location.href = %s; }, 1000); });</script>" % json.dumps(url))

# Script shared by both Consulta pages: the radio enables the filters, the search button fetches
# the results into the page with the progress div shown meanwhile (as the portal's UpdatePanel).
SEARCH_JS = """
function AccionCfdi(url, accion) { window.location = url; return false; }
function enableFilters() {
  document.querySelectorAll('.filtro').forEach(function (e) { e.disabled = false; });
}
function search(params) {
  var progress = document.getElementById('ctl00_MainContent_UpdateProgress1');
  progress.style.display = 'block';
  fetch(window.location.pathname + '?buscar=1&' + new URLSearchParams(params), {credentials: 'same-origin'})
    .then(function (r) { return r.text(); })
    .then(function (t) {
      document.getElementById('resultados').innerHTML = t;
      progress.style.display = 'none';
    });
}
"""

# The calendar of the Emisor page: opens on the month of its input's date, that day highlighted;
# a click on a day writes it back into the input and hides the calendar.
CALENDAR_JS = """
var dpTarget = null;
function openCalendar(inputId) {
  dpTarget = document.getElementById(inputId);
  var p = dpTarget.value.split('/');
  var day = +p[0], month = +p[1] - 1, year = +p[2];
  var days = new Date(year, month + 1, 0).getDate();
  var rows = '<tr>', col = new Date(year, month, 1).getDay();
  for (var i = 0; i < col; i++) rows += '<td></td>';
  for (var d = 1; d <= days; d++, col++) {
    if (col > 0 && col % 7 == 0) rows += '</tr><tr>';
    rows += '<td class="' + (d == day ? 'dpDayHighlightTD' : 'dpTD') + '" onclick="pickDay(' + d + ',' + (month + 1) + ',' + year + ')">' + d + '</td>';
  }
  var picker = document.getElementById('datepicker');
  picker.innerHTML = '<div class="dpTitle">' + (month + 1) + '/' + year + '</div><table class="dpGrid">' + rows + '</tr></table>';
  picker.style.visibility = 'visible';
}
function pickDay(d, m, y) {
  function two(n) { return (n < 10 ? '0' : '') + n; }
  dpTarget.value = two(d) + '/' + two(m) + '/' + y;
  document.getElementById('datepicker').style.visibility = 'hidden';
}
"""

def options(values, selected=None):
    return "".join('<option value="%s"%s>%s</option>' % (v, ' selected' if v == selected else '', t) for v, t in values)

COMMON_BODY = """
<input type="radio" id="ctl00_MainContent_RdoFechas" name="filtro" onclick="enableFilters()"> Fecha de emisi&oacute;n
%s
<input type="button" id="ctl00_MainContent_BtnBusqueda" value="Buscar CFDI" onclick="search(%s)">
<div id="ctl00_MainContent_UpdateProgress1" style="display: none;">Procesando...</div>
<div id="resultados"></div>
"""

def receptor_page():
    this_year = date.today().year
    filters = (
        '<select id="DdlAnio" class="filtro" disabled>%s</select>' % options([(str(y), y) for y in range(2011, this_year + 1)], str(this_year)) +
        '<select id="ctl00_MainContent_CldFecha_DdlMes" class="filtro" disabled>%s</select>' % options([(str(m), m) for m in range(1, 13)]) +
        '<select id="ctl00_MainContent_CldFecha_DdlDia" class="filtro" disabled>%s</select>' % options([("00", "Todos")] + [("%02d" % d, d) for d in range(1, 32)], "00"))
    params = ("{anio: DdlAnio.value, mes: ctl00_MainContent_CldFecha_DdlMes.value,"
              " dia: ctl00_MainContent_CldFecha_DdlDia.value}")
    return page("Consulta Receptor", COMMON_BODY % (filters, html.escape(params)), "<script>%s</script>" % SEARCH_JS)

def emisor_page():
    today = date.today().strftime("%d/%m/%Y")
    calendar = ('<input type="text" id="ctl00_MainContent_%s_Calendario_text" value="%s">'
                '<input type="button" id="ctl00_MainContent_%s_BtnFecha2" value="..." onclick="openCalendar(\'ctl00_MainContent_%s_Calendario_text\')">')
    filters = ('<input type="text" id="ctl00_MainContent_TxtRfcReceptor" class="filtro" disabled>' +
               calendar % ("CldFechaInicial2", today, "CldFechaInicial2", "CldFechaInicial2") +
               calendar % ("CldFechaFinal2", today, "CldFechaFinal2", "CldFechaFinal2") +
               '<div id="datepicker" style="visibility: hidden;"></div>')
    params = ("{inicial: ctl00_MainContent_CldFechaInicial2_Calendario_text.value,"
              " final: ctl00_MainContent_CldFechaFinal2_Calendario_text.value,"
              " receptor: ctl00_MainContent_TxtRfcReceptor.value}")
    return page("Consulta Emisor", COMMON_BODY % (filters, html.escape(params)),
                "<script>%s%s</script>" % (SEARCH_JS, CALENDAR_JS))

def results(found):
    found = sorted(found, key=lambda c: c["fecha"])
    rows = "".join(
        '<tr><td><img name="BtnDescarga" onclick="return AccionCfdi(\'RecuperaCfdi.aspx?Datos=%s\',\'Recuperacion\');" alt="Descargar"></td>'
        % c["uuid"] + "".join("<td><span>%s</span></td>" % html.escape(c[k])
                              for k in ("uuid", "emisor", "nombreEmisor", "receptor", "nombreReceptor", "fecha", "total"))
        + "</tr>" for c in found[:MAX_ROWS])
    panel = ('<div id="ctl00_MainContent_PnlLimiteRegistros">Se muestran los primeros %d registros</div>' % MAX_ROWS
             if len(found) > MAX_ROWS else "")
    return panel + "<table>%s</table>" % rows if found else "<p>No existen registros que cumplan con los criterios de b&uacute;squeda.</p>"

def search_received(rfc, q):
    year, month, day = int(q["anio"]), int(q["mes"]), q.get("dia", "00")
    return [c for c in CFDIS.values() if c["receptor"] == rfc and
            (lambda f: f.year == year and f.month == month and (day == "00" or f.day == int(day)))(datetime.fromisoformat(c["fecha"]))]

def search_sent(rfc, q):
    first = datetime.strptime(q["inicial"], "%d/%m/%Y").date()
    last = datetime.strptime(q["final"], "%d/%m/%Y").date()
    receptor = q.get("receptor", "").strip().upper()
    return [c for c in CFDIS.values() if c["emisor"] == rfc and
            first <= datetime.fromisoformat(c["fecha"]).date() <= last and receptor in ("", c["receptor"])]

def cfdi_xml(c):
    a = {k: html.escape(v, quote=True) for k, v in c.items()}
    return ('<?xml version="1.0" encoding="utf-8"?>\n'
            '<cfdi:Comprobante xmlns:cfdi="http://www.sat.gob.mx/cfd/4" xmlns:tfd="http://www.sat.gob.mx/TimbreFiscalDigital"'
            ' Version="4.0" Fecha="{fecha}" Total="{total}">\n'
            '  <cfdi:Emisor Rfc="{emisor}" Nombre="{nombreEmisor}"/>\n'
            '  <cfdi:Receptor Rfc="{receptor}" Nombre="{nombreReceptor}"/>\n'
            '  <cfdi:Complemento>\n'
            '    <tfd:TimbreFiscalDigital Version="1.1" UUID="{uuid}" FechaTimbrado="{fecha}"/>\n'
            '  </cfdi:Complemento>\n'
            '</cfdi:Comprobante>\n').format(**a)

def captcha_svg():
    text = secrets.token_hex(3).upper()
    return ('<svg xmlns="http://www.w3.org/2000/svg" id="jcaptcha" width="200" height="60">'
            '<rect width="200" height="60" fill="#eee"/><text x="30" y="40" font-size="28">%s</text></svg>' % text)

class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def send(self, status, body, ctype="text/html; charset=utf-8", cookie=None):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Cache-Control", "no-store")
        if cookie is not None:
            self.send_header("Set-Cookie", cookie)
        self.end_headers()
        self.wfile.write(data)

    def session(self):
        for part in self.headers.get("Cookie", "").split(";"):
            name, _, value = part.strip().partition("=")
            if name == COOKIE:
                with LOCK:
                    return value, SESSIONS.get(value)
        return None, None

    def login(self, q, success):
        rfc = q.get("Ecom_User_ID", "").upper()
        if rfc and ACCOUNTS.get(rfc) == q.get("Ecom_Password"):
            sid = secrets.token_hex(16)
            with LOCK:
                SESSIONS[sid] = rfc
            return self.send(200, moving_on(success), cookie="%s=%s; Domain=sat.gob.mx; Path=/; Secure; HttpOnly" % (COOKIE, sid))
        self.send(200, moving_on(FAILURE))

    def do_GET(self):
        host = self.headers.get("Host", "").split(":")[0].lower()
        url = urlsplit(self.path)
        path = url.path.lower()
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        sid, rfc = self.session()
        if host == "cfdiau.sat.gob.mx":
            if path == "/nidp/app/login":
                if "Ecom_User_ID" in q:
                    return self.login(q, SUCCESS_V4)
                return self.send(200, page("Acceso", "<p>Acceso no autorizado. RFC o contrase&ntilde;a incorrectos.</p>"))
            if path == "/nidp/jcaptcha.jpg":
                return self.send(200, captcha_svg(), "image/svg+xml")
            if path in ("/nidp/app", "/nidp/wsfed/ep"):
                return self.send(200, page("SAT", "<p>Sesi&oacute;n iniciada: %s</p>" % html.escape(rfc or "")))
        elif host == "cfdidescargamasivasolicitud.clouda.sat.gob.mx":
            if path == "/autenticacion/autenticacion.svc":
                return self.login(q, SUCCESS_DM)
        elif host == "portalcfdi.facturaelectronica.sat.gob.mx":
            if path == "/logout.aspx":
                with LOCK:
                    SESSIONS.pop(sid, None)
                return self.send(200, page("SAT", "<p>Sesi&oacute;n cerrada.</p>"), cookie="%s=; Domain=sat.gob.mx; Path=/; Max-Age=0" % COOKIE)
            if path in ("/consultareceptor.aspx", "/consultaemisor.aspx", "/recuperacfdi.aspx") and rfc is None:
                return self.send(401, page("SAT", "<p>Sesi&oacute;n no v&aacute;lida.</p>"))
            received = path == "/consultareceptor.aspx"
            if path in ("/consultareceptor.aspx", "/consultaemisor.aspx"):
                if "buscar" not in q:
                    return self.send(200, receptor_page() if received else emisor_page())
                try:
                    found = search_received(rfc, q) if received else search_sent(rfc, q)
                except (KeyError, ValueError):
                    return self.send(400, "<p>Criterios de b&uacute;squeda no v&aacute;lidos.</p>")
                return self.send(200, results(found))
            if path == "/recuperacfdi.aspx":
                c = CFDIS.get(q.get("Datos", ""))
                if c is None or rfc not in (c["emisor"], c["receptor"]):
                    return self.send(403, page("SAT", "<p>No autorizado.</p>"))
                return self.send(200, cfdi_xml(c), "text/xml; charset=utf-8")
        self.send(404, page("SAT", "<p>No encontrado.</p>"))

    def log_message(self, fmt, *args):
        pass

def main():
    ap = argparse.ArgumentParser()
    ap.add_argument("--cert", default="/etc/ssl/sat-stub/sat.crt")
    ap.add_argument("--key", default="/etc/ssl/sat-stub/sat.key")
    ap.add_argument("--port", type=int, default=443)
    a = ap.parse_args()
    ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    ctx.load_cert_chain(a.cert, a.key)
    server = ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    server.daemon_threads = True
    server.socket = ctx.wrap_socket(server.socket, server_side=True)
    server.serve_forever()

if __name__ == "__main__":
    main()
